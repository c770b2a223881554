/*
 * Builds the script that opens a tabbed info window, either attached to a marker or placed at a
 * point. Every constructor chains back to the parameterless one, which sets the inherited who
 * member to the script method name. Each constructor then fills in the marker or point, the tabs,
 * and the opened, options and sourceEvent members on the Window base. When output is requested, an
 * array variable named by ID is declared first, holding each tab's script. The base class's output
 * follows, using that same ID as its parameter, so the array exists before the call that uses it.
 */
using Subgurim.Helpers;
using System.Collections.Generic;
using System;

namespace Subgurim.Controles;
[Serializable()]
public class GInfoWindowTabs : Window
{
    private List<GInfoWindowTab> _tabs = new List<GInfoWindowTab>();
    /// <summary>
    /// GInfoWindowTab list.
    /// </summary>
    public List<GInfoWindowTab> tabs
    {
        //labelText, infoWindowContent
        get
        {
            return _tabs;
        }
        set
        {
            _tabs = value;
        }
    }

    /// <summary>
    /// Creates a new GInfoWindowTabs.
    /// </summary>
    public GInfoWindowTabs()
    {
        // Because every other overload chains here, all instances open through the tabbed method
        // name, whichever members they set.
        who = "openInfoWindowTabsHtml";
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">GMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs) : this()
    {
        // The list is kept by reference, so tabs added to it after construction still appear in
        // the generated array.
        this.gMarker = gMarker;
        this.tabs = tabs;
    }
    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="sourceEvent">Source event of the javascript function.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, GListener.Event sourceEvent) : this(gMarker, tabs)
    {
        // This runs after the chained constructor has set the marker and tabs, so only the event
        // is added here.
        this.sourceEvent = sourceEvent;
    }
    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, bool openedOnLoad) : this(gMarker, tabs)
    {
        // The opened flag comes from the caller rather than keeping the base default.
        opened = openedOnLoad;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    /// <param name="sourceEvent">Source event of the javascript function.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, bool openedOnLoad, GListener.Event sourceEvent) : this(gMarker, tabs, openedOnLoad)
    {
        this.sourceEvent = sourceEvent;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, GInfoWindowOptions options) : this(gMarker, tabs)
    {
        // The given options replace whatever options object the base already held.
        this.options = options;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    /// <param name="sourceEvent">Source event of the javascript function.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, GInfoWindowOptions options, GListener.Event sourceEvent) : this(gMarker, tabs, options)
    {
        this.sourceEvent = sourceEvent;
    }
    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, bool openedOnLoad, GInfoWindowOptions options) : this(gMarker, tabs, openedOnLoad)
    {
        this.options = options;
    }
    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="gMarker">gMarker that will be owner of this window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    /// <param name="sourceEvent">Source event of the javascript function.</param>
    public GInfoWindowTabs(GMarker gMarker, List<GInfoWindowTab> tabs, bool openedOnLoad, GInfoWindowOptions options, GListener.Event sourceEvent) : this(gMarker, tabs, openedOnLoad, options)
    {
        this.sourceEvent = sourceEvent;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="point">Place of the window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    public GInfoWindowTabs(GLatLng point, List<GInfoWindowTab> tabs) : this()
    {
        // Point-based windows set point instead of gMarker. None of the point overloads accepts a
        // source event.
        this.point = point;
        this.tabs = tabs;
    }
    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="point">Place of the window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    public GInfoWindowTabs(GLatLng point, List<GInfoWindowTab> tabs, bool openedOnLoad) : this(point, tabs)
    {
        opened = openedOnLoad;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="point">Place of the window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    public GInfoWindowTabs(GLatLng point, List<GInfoWindowTab> tabs, GInfoWindowOptions options) : this(point, tabs)
    {
        this.options = options;
    }

    /// <summary>
    /// Creates new GInfoWindowTabs.
    /// </summary>
    /// <param name="point">Place of the window.</param>
    /// <param name="tabs">Content and info of tabs.</param>
    /// <param name="openedOnLoad">True if will be opened on load.</param>
    /// <param name="options">GInfoWindow options that will appear in this window.</param>
    public GInfoWindowTabs(GLatLng point, List<GInfoWindowTab> tabs, bool openedOnLoad, GInfoWindowOptions options) : this(point, tabs, openedOnLoad)
    {
        this.options = options;
    }

    /// <summary>
    /// This method returns Javascript code.
    /// </summary>
    /// <param name="source">Object where the function if applied.</param>
    /// <returns>Javascript code of this window.</returns>
    public string ToString(string source)
    {
        // The array declaration must come before the base output, because that output refers to
        // the array by name.
        return GetTabsArray() + ToString(source, GetParam());
    }

    internal string GetParam()
    {
        // The window's ID doubles as the array variable's name, which is what ties the call to its
        // tab data.
        return ID;
    }

    internal string GetTabsArray()
    {
        System.Text.StringBuilder sbArray = new System.Text.StringBuilder();
        sbArray.AppendFormat("var {0} = [", ID);
        // The counter starts at 1, so a comma follows every tab except the last. Three tabs give
        // "var id = [t1,t2,t3];" and an empty list gives "var id = [];". A null list fails at
        // Count.
        int num = 1, count = tabs.Count;
        foreach (GInfoWindowTab tab in tabs)
        {
            // Each tab supplies its own element expression.
            sbArray.Append(tab.ToString());
            if (num++ < count)
            {
                sbArray.Append(",");
            }
        }
        sbArray.Append("];");
        return sbArray.ToString();
    }
}

/*
 * Holds the options for the map's search bar and writes them as a JSON-style object. Enum choices
 * become G_GOOGLEBAR constant names, and callback strings become bodies of parameterless
 * functions. GetJSONCollection builds the entries, each with its own inclusion condition, and
 * ToString only renders that collection.
 */
using Subgurim.Helpers;
using System;

namespace Subgurim.Controles;
/// <summary>
/// Google Bar's options.
/// </summary>
[Serializable()]
public class GGoogleBarOptions
{
    private bool _showOnLoad;
    /// <summary>
    /// Set it to true to show the widget when your page loads.
    /// </summary>
    public bool showOnLoad
    {
        get { return _showOnLoad; }
        set { _showOnLoad = value; }
    }



    private GGoogleBarLinkTargetEnum _linkTargetEnum;
    /// <summary>
    /// Determines how results links will be opened.
    /// </summary>
    public GGoogleBarLinkTargetEnum linkTarget
    {
        get { return _linkTargetEnum; }
        set { _linkTargetEnum = value; }
    }

    private string linkTargetString
    {
        get
        {
            // The none value, or any value not listed, maps to an empty string. GetJSONCollection
            // leaves the entry out when the choice is none.
            switch (_linkTargetEnum)
            {
                case GGoogleBarLinkTargetEnum._blank:
                    return "G_GOOGLEBAR_LINK_TARGET_BLANK";
                case GGoogleBarLinkTargetEnum._parent:
                    return "G_GOOGLEBAR_LINK_TARGET_PARENT";
                case GGoogleBarLinkTargetEnum._self:
                    return "G_GOOGLEBAR_LINK_TARGET_SELF";
                case GGoogleBarLinkTargetEnum._top:
                    return "G_GOOGLEBAR_LINK_TARGET_TOP";
            }
            return string.Empty;
        }
    }


    private GGoogleBarResultListEnum _showOnresultListEnum;
    //Specifies whether to show the results on screen as an inline div (G_GOOGLEBAR_RESULT_LIST_INLINE) or inside the Map Type control (G_GOOGLEBAR_RESULT_LIST_SUPPRESS).
    /// <summary>
    /// Determines how result lists will appear.
    /// </summary>
    public GGoogleBarResultListEnum resultList
    {
        get { return _showOnresultListEnum; }
        set { _showOnresultListEnum = value; }
    }

    private string showOnresultListString
    {
        // Only inline and supress map to constants; any other value yields an empty string.
        get
        {
            // If you set this to G_GOOGLEBAR_RESULT_LIST_SUPPRESS, results will be shown inside the Map Type control on the upper-left corner of the map. By default, they are shown in an inline div.
            switch (_showOnresultListEnum)
            {
                case GGoogleBarResultListEnum.inline:
                    return "G_GOOGLEBAR_RESULT_LIST_INLINE";
                case GGoogleBarResultListEnum.supress:
                    return "G_GOOGLEBAR_RESULT_LIST_SUPPRESS";
            }
            return string.Empty;
        }
    }


    private bool _suppressInitialResultSelection;
    /// <summary>
    /// Defines whether to select the first result by default.
    /// A map won't be selected by default if suppressInitialResultSelection is true;
    /// </summary>
    public bool suppressInitialResultSelection
    {
        get { return _suppressInitialResultSelection; }
        set { _suppressInitialResultSelection = value; }
    }


    private bool _suppressZoomToBounds;
    /// <summary>
    /// Defines whether to viewport automatically to the boundsof the results set.
    /// If set to true, the viewport is not adjusted to the results.
    /// </summary>
    public bool suppressZoomToBounds
    {
        get { return _suppressZoomToBounds; }
        set { _suppressZoomToBounds = value; }
    }


    private string _onIdleCallback;
    /// <summary>
    /// Sets a callback function that is invoked when the control becomes idle.
    /// The control becomes idle when the clear results link is clicked or a new search results page is loading.
    /// </summary>
    public string onIdleCallback
    {
        get { return _onIdleCallback; }
        set { _onIdleCallback = value; }
    }

    private string _onSearchCompleteCallback;
    /// <summary>
    /// Sets a callback function that is invoked when the Google Bar completes a successful search request.
    /// </summary>
    public string onSearchCompleteCallback
    {
        get { return _onSearchCompleteCallback; }
        set { _onSearchCompleteCallback = value; }
    }

    private string _onGenerateMarkerHtmlCallback;
    /// <summary>
    /// Sets a callback function that is invoked when the user clicks on a control-generated marker to view its information window.
    /// </summary>
    public string onGenerateMarkerHtmlCallback
    {
        get { return _onGenerateMarkerHtmlCallback; }
        set { _onGenerateMarkerHtmlCallback = value; }
    }

    private string _onMarkersSetCallback;
    /// <summary>
    /// Sets a callback function that is invoked when the results markers are added.
    /// </summary>
    public string onMarkersSetCallback
    {
        get { return _onMarkersSetCallback; }
        set { _onMarkersSetCallback = value; }
    }



    public override string ToString()
    {
        return GetJSONCollection().ToString();
    }
    public JSONCollection GetJSONCollection()
    {
        JSONCollection c = new JSONCollection(false);
        // showOnLoad is written only when it is true.
        c.Add("showOnLoad", showOnLoad, showOnLoad, typeof(bool));
        // The constant name is added as the entry's value and is left out when the link target is
        // none.
        c.Add("linkTarget", linkTargetString, (linkTarget != GGoogleBarLinkTargetEnum.none));
        c.Add("resultList", showOnresultListString, (resultList != GGoogleBarResultListEnum.none));
        c.Add("suppressInitialResultSelection", suppressInitialResultSelection, suppressInitialResultSelection, typeof(bool));
        c.Add("suppressZoomToBounds", suppressZoomToBounds, suppressZoomToBounds, typeof(bool));
        // Each callback is included only when its text is non-empty, wrapped as a function body.
        // For example, "alert(1);" becomes "function() { alert(1); }".
        c.Add("onIdleCallback", ToJavascriptFunction(onIdleCallback), !string.IsNullOrEmpty(onIdleCallback));
        c.Add("onSearchCompleteCallback", ToJavascriptFunction(onSearchCompleteCallback), !string.IsNullOrEmpty(onSearchCompleteCallback));
        c.Add("onGenerateMarkerHtmlCallback", ToJavascriptFunction(onGenerateMarkerHtmlCallback), !string.IsNullOrEmpty(onGenerateMarkerHtmlCallback));
        c.Add("onMarkersSetCallback", ToJavascriptFunction(onMarkersSetCallback), !string.IsNullOrEmpty(onMarkersSetCallback));
        return c;
    }

    private static string ToJavascriptFunction(string function)
    {
        // The doubled braces in the format string produce literal braces around the body.
        return string.Format("function() {{ {0} }}", function);
    }
}

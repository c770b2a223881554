/*
 * Holds the HTML and optional script expression for a map info window and turns them into the
 * argument string for the inherited ToString(source, param) overload. Every constructor chains
 * back to the parameterless one, which sets who to "openInfoWindowHtml". The constructors then
 * fill the inherited gMarker or point, the opened flag, options and sourceEvent. GetParam computes
 * the argument each time it is called, so html or javascript can be changed at any point before
 * rendering.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GInfoWindow.
    /// </summary>
    [Serializable]
    public class GInfoWindow : Window
    {
        private string _html = string.Empty;
        private string _javascript = string.Empty;

        public string html { get { return _html; } set { _html = value; } }
        public string javascript { get { return _javascript; } set { _javascript = value; } }

        public GInfoWindow()
        {
            // Every constructor reaches this one through its chain, so who is always set before
            // any other field is assigned.
            who = "openInfoWindowHtml";
        }

        public GInfoWindow(GMarker gMarker, string html)
            : this()
        {
            this.gMarker = gMarker;
            this.html = html;
            
        }
        public GInfoWindow(GMarker gMarker, string html, GListener.Event sourceEvent)
            : this(gMarker, html)
        {
            this.sourceEvent = sourceEvent;
        }
        public GInfoWindow(GMarker gMarker, string html, bool openedOnLoad)
            : this(gMarker, html)
        {
            this.opened = openedOnLoad;
        }
        public GInfoWindow(GMarker gMarker, string html, bool openedOnLoad, GListener.Event sourceEvent)
            : this(gMarker, html, openedOnLoad)
        {
            this.sourceEvent = sourceEvent;
        }
        public GInfoWindow(GMarker gMarker, string html, GInfoWindowOptions options)
            : this(gMarker, html)
        {
            this.options = options;
        }
        public GInfoWindow(GMarker gMarker, string html, GInfoWindowOptions options, GListener.Event sourceEvent)
            : this(gMarker, html, options)
        {
            this.sourceEvent = sourceEvent;
        }
        public GInfoWindow(GMarker gMarker, string html, bool openedOnLoad, GInfoWindowOptions options)
            : this(gMarker, html, openedOnLoad)
        {
            this.options = options;
        }
        public GInfoWindow(GMarker gMarker, string html, bool openedOnLoad, GInfoWindowOptions options, GListener.Event sourceEvent)
            : this(gMarker, html, openedOnLoad, options)
        {
            this.sourceEvent = sourceEvent;
        }

        public GInfoWindow(GLatLng point, string html)
            : this()
        {
            this.point = point;
            this.html = html;
        }
        public GInfoWindow(GLatLng point, string html, GInfoWindowOptions options)
            : this(point, html)
        {
            this.options = options;
        }
        public GInfoWindow(GLatLng point, string html, bool openedOnLoad)
            : this(point, html)
        {
            this.opened = openedOnLoad;
        }
        /// <summary>
        /// Unlike the marker overloads, this one chains to (point, html) and sets options and
        /// opened itself, so the result matches chaining through both steps.
        /// </summary>
        public GInfoWindow(GLatLng point, string html, bool openedOnLoad, GInfoWindowOptions options)
            : this(point, html)
        {
            this.options = options;
            this.opened = openedOnLoad;
        }

        public string ToString(string source)
        {
            return ToString(source, GetParam());
        }

        /// <summary>
        /// Returns empty only when both prepared strings are empty. Otherwise html becomes a
        /// single-quoted script literal, and the javascript expression is appended unquoted with
        /// "+", so the two are joined in the browser. For example, if PrepareJavascript returns
        /// "Hi" and "x.name" unchanged, the result is 'Hi'+x.name.
        /// </summary>
        public string GetParam()
        {
            if (string.IsNullOrEmpty(GMapHelper.PrepareJavascript(this.html, false)) && string.IsNullOrEmpty(GMapHelper.PrepareJavascript(this.javascript, false)))
            {
                return string.Empty;
            }
            else
            {
                // The quotes are added even when the prepared html is empty, so a window that has
                // only script yields ''+expression, which keeps the result a string concatenation.
                string html = "'" + GMapHelper.PrepareJavascript(this.html, false) + "'";
                if (!string.IsNullOrEmpty(GMapHelper.PrepareJavascript(this.javascript, false)))
                {
                    html += "+" + GMapHelper.PrepareJavascript(this.javascript, false);
                }

                return html;
            }
        }
    }
}

/*
 * Handles this map's AJAX callbacks on the server. When the posted form names this map, the
 * argument string is split into an event number and two argument lists, routed to the matching On*
 * raiser, and the script it returns is written back. AJAXManager is the entry point,
 * PostBackManager parses, manageEvents dispatches and collects the script text, and printOnScreen
 * replaces the whole response with that text. Each handled event also sets the map's shared store
 * to the one built from the client's arguments, so the handler and the reply see the client's
 * values.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Text;
using System.Web;

#endregion

namespace Subgurim.Controles
{
    public partial class GMap
    {

        #region AJAX Manager

        [Browsable(false)]
        public bool IsAjaxPostBack
        {
            // True only when the form field named by serverIdKey holds exactly this map's GMap_Id,
            // so with several maps on one page only the targeted map handles the callback; a
            // missing field reads as null, which gives false.
            get { return GMaps.Classes.Helpers.PageContext.Request.Form[serverIdKey] == GMap_Id; }
        }

        private bool AJAXManager()
        {
            if (IsAjaxPostBack)
            {
                // When the arguments split into three parts, manageEvents writes the reply and
                // ends the response, so control does not come back here in that case.
                PostBackManager(GMaps.Classes.Helpers.PageContext.Request.Form[serverArgumentsKey]);
            }

            return false;
        }

        private void PostBackManager(string serverArguments)
        {
            // The expected shape is event|common|extra, e.g. "N|a;b;c|x" gives event N, common
            // args [a, b, c] and extra args [x]; any other part count is ignored and no reply is
            // written.
            string[] aArgumento = serverArguments.Split('|');

            if (aArgumento.Length == 3)
            {
                // The first part must be the integer value of a GListener.Event; non-numeric text
                // throws here, outside manageEvents's try block, so it is not turned into an alert
                // script.
                GListener.Event AJAXEvent = (GListener.Event)Convert.ToInt32(aArgumento[0]);
                string[] commonArgs = aArgumento[1].Split(';');
                string[] extraArgs = aArgumento[2].Split(';');
                manageEvents(AJAXEvent, commonArgs, extraArgs);
            }
        }

        private void manageEvents(GListener.Event AJAXEvent, string[] commonArgs, string[] extraArgs)
        {
            // Stays empty when no handler runs, and the empty text is still written as the reply.
            string alert = string.Empty;

            try
            {
                switch (AJAXEvent)
                {
                    case GListener.Event.click:
                        if (commonArgs != null && extraArgs != null)
                        {
                            // One extra argument means a click on the map itself; the client store
                            // is merged with the current store before it replaces it.
                            if (extraArgs.Length == 1)
                            {
                                GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                                e.store.Merge(store);
                                store = e.store;
                                e.point = GAjaxServerEventArgs.latlngFromString(extraArgs[0]);
                                alert = OnClick(e);
                            }
                            else if (extraArgs.Length == 2)
                            {
                                // Two extra arguments mean a click on an overlay: the second one
                                // names it and its prefix picks the raiser. The store is replaced
                                // without merging, and an unknown prefix leaves the reply empty.
                                GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                                e.point = GAjaxServerEventArgs.latlngFromString(extraArgs[0]);
                                e.who = extraArgs[1];
                                store = e.store;

                                if (e.who.StartsWith("marker_"))
                                {
                                    alert = OnMarkerClick(e);
                                }
                                else if (e.who.StartsWith("polylineID"))
                                {
                                    alert = OnPolylineClick(e);
                                }
                                else if (e.who.StartsWith("polygonID"))
                                {
                                    alert = OnPolygonClick(e);
                                }
                            }
                        }
                        break;
                    case GListener.Event.move:
                        break;
                    case GListener.Event.movestart:
                        if (commonArgs != null)
                        {
                            GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                            store = e.store;
                            alert = OnMoveStart(e);
                        }
                        break;
                    case GListener.Event.moveend:
                        if (commonArgs != null)
                        {
                            GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                            store = e.store;
                            alert = OnMoveEnd(e);
                        }
                        break;
                    case GListener.Event.drag:
                        break;
                    case GListener.Event.dragstart:
                        if (commonArgs != null)
                        {
                            GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                            store = e.store;
                            alert = OnDragStart(e);
                        }
                        break;
                    case GListener.Event.dragend:
                        if (commonArgs != null)
                        {
                            GAjaxServerEventArgs e = new GAjaxServerEventArgs(commonArgs);
                            store = e.store;
                            alert = OnDragEnd(e);
                        }
                        break;
                    case GListener.Event.maptypechanged:
                        if (commonArgs != null && extraArgs != null)
                        {
                            GAjaxServerEventMapArgs e = new GAjaxServerEventMapArgs(commonArgs, extraArgs[0]);
                            store = e.store;
                            alert = OnMapTypeChanged(e);
                        }
                        break;
                    case GListener.Event.zoomend:
                        if (commonArgs != null && extraArgs != null)
                        {
                            // Needs two extra arguments; fewer throws IndexOutOfRangeException,
                            // which the catch below turns into an alert.
                            GAjaxServerEventZoomArgs e = new GAjaxServerEventZoomArgs(commonArgs, extraArgs[0], extraArgs[1]);
                            store = e.store;
                            alert = OnZoomEnd(e);
                        }
                        break;
                    case GListener.Event.serverEvent:
                        if (commonArgs != null && extraArgs != null)
                        {
                            GAjaxServerEventOtherArgs e = new GAjaxServerEventOtherArgs(commonArgs, extraArgs);
                            store = e.store;
                            alert = OnServerEvent(e);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // A failure while building the event arguments or inside a user handler becomes an
                // alert script, with the message escaped by JsStringEncode so it fits inside the
                // single quotes.
                alert = string.Format("alert('AJAX Error: {0}');", JsStringEncode(e.Message));
            }

            //si es ajax
            if (IsAjaxPostBack)
            {
                printOnScreen(alert);
            }

            //si no, tambien...

            else
            {
                // Replaces any earlier inside script with this reply rather than appending to it.
                contextInsideJS = new StringBuilder();
                contextInsideJS.Append(alert);
            }
        }

        private static string JsStringEncode(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == ',' || c == ':' || c == '_' || c == '-')
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }

        private static void printOnScreen(string s)
        {
            HttpResponse r = GMaps.Classes.Helpers.PageContext.Response;
            // Clear discards any page output already buffered, so the client gets only the script.
            // End stops the request, which ASP.NET does by throwing ThreadAbortException, so
            // nothing after this call runs.
            r.Clear();
            r.ContentType = "text/plain";
            r.Write(s);
            r.Flush();
            r.End();
        }
        #endregion
    }
}

/*
 * Turns the map's stored settings into markup and client script, and reads the browser's changes
 * back on postback. BuildManager registers page-wide helper scripts and one startup script per
 * map, then returns the container markup. That script declares the map variable and its load
 * function, which builds the GMap2 object and emits every element in a fixed order inside one
 * GBrowserIsCompatible block. Helpers that must be global go into a second builder appended after
 * the function. Several steps add to the shared listeners list while generating, so they must run
 * before CreateListeners writes it out. On return, hidden fields feed LoadPostData, and
 * __doPostBack arguments reach RaisePostBackEvent.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using GMaps.Classes.Helpers;
using Subgurim.Helpers;
using Subgurim.Web;
using Subgurim.Controls.GoogleMaps;

#endregion

namespace Subgurim.Controles
{
    public partial class GMap
    {

        #region Private Methods
        /// <summary>
        /// EnsureGoogleKey runs first. Common scripts are registered before this map's script, so
        /// globals such as GMapsProperties and addEvent come earlier in registration order than the
        /// code using them. CreateDiv runs last and may itself register direction scripts. Its
        /// minimized markup is the only returned value; the scripts reach the page as startup
        /// scripts.
        /// </summary>
        private string BuildManager()
        {
            EnsureGoogleKey();
            this.CreateCommonJavascript();
            this.CreateControlJavascript();
            return GMapHelper.Minimize(CreateDiv(), true);
        }
        /// <summary>
        /// Registers page-wide helpers under fixed keys, so every map on a page uses the same key
        /// for each helper; which helpers this map registers depends on its own switches.
        /// </summary>
        private void CreateCommonJavascript()
        {
            // Global registry that each map's script fills in as GMapsProperties[mapId].
            RegisterCommonScript("GMapsProperties", @"
                    var GMapsProperties = {};
                ");

            if (enableStore)
            {
                RegisterCommonScript("Store", Store.JS());
            }

            // Both functions accept the map id as a string or as the GMap2 object, whose container
            // id is then used. They scan that map's overlayArray by each overlay's id property.
            // get returns null when nothing matches; remove drops only the first match.
            if (enableGetGMapElementById)
            {
                RegisterCommonScript("enableGetGMapElementById",
                    @"
                    function getGMapElementById(mapId, GMapElementId)
                    {
                        var _mapId = typeof(mapId) == 'string' ? mapId : mapId.getContainer().id;
                        var overlayArray = GMapsProperties[_mapId]['overlayArray'];
                        for (var i = 0; i < overlayArray.length; i++)
                        {
                            if (overlayArray[i].id == GMapElementId) 
                            {
                                return overlayArray[i];
                            }
                        }

                        return null;
                    }
               
                    function removeGMapElementById(mapId, GMapElementId)
                    {
                        var _mapId = typeof(mapId) == 'string' ? mapId : mapId.getContainer().id;
                        var overlayArray = GMapsProperties[_mapId]['overlayArray'];
                        for (var i = 0; i < overlayArray.length; i++)
                        {
                            if (overlayArray[i].id == GMapElementId) 
                            {
                                overlayArray.splice(i, 1);
                                return;
                            }
                        }
                    }
                ");
            }
            // The AJAX helpers are needed only when server events are on; the progress control
            // script is added only when a progress message is also set.
            if (enableServerEvents)
            {
                RegisterCommonScript("enableServerEvents", this.CreateAJAXAux());

                if (this.hasUpdateProgressMessage)
                    RegisterCommonScript("GMaps_hasUpdateProgressMessage", GControl.GetGMapsUpdateProgressControl());
            }
            // Cross-browser event hookup, used for the window load handler in
            // JavascriptInitialization; it also ties GUnload to window unload.
            RegisterCommonScript("addEvent", 
                @"                
                    function addEvent(el, ev, fn) 
                    {
                        if (el.addEventListener) 
                            el.addEventListener(ev, fn, false);
                        else if (el.attachEvent) 
                            el.attachEvent('on' + ev, fn);
                        else 
                            el['on' + ev] = fn;
                    } 
                    addEvent(window,'unload',GUnload);
                ");

            // Shared by the direction and geocoding boxes. On Enter (key code 13) it returns
            // false, which cancels the key's default action, and in old IE it rewrites the key to
            // Tab (9). Callers treat the false result as the cue to run their route or search.
            if (enableGDirection || enableGeoCoding)
            {
                RegisterCommonScript("enableGDirectionORenableGeoCoding",
                    @"
                        function keyPress_tb__XX(tb, evt)
                        {
                            var keyCode;
                            var ie = document.all;
                            if (ie) keyCode = event.keyCode;
                            else keyCode = evt.which ? evt.which : evt.charCode;
                            if (keyCode == 13)
                            {                        
                                if (ie && event.keyCode)
                                {
                                    event.keyCode = 9;
                                }
                                return false;
                            }
                            else 
                            {
                                return true;
                            }
                        }
                ");
            }

            ClientScriptProxy cs = ClientScriptProxy.Current;

            // With ASP.NET AJAX partial postbacks, GUnload also runs at the start of each
            // asynchronous request.
            if (cs.IsMsAjax)
            {
                RegisterCommonScript("GUnloadIfIsMsAJAX",
                     "if(typeof(Sys)!='undefined'){if (Sys.WebForms&&Sys.WebForms.PageRequestManager&&Sys.WebForms.PageRequestManager.getInstance()) Sys.WebForms.PageRequestManager.getInstance().add_beginRequest(GUnload);}");
            }
        }
        private void RegisterCommonScript(string key, string value)
        {
            ClientScriptProxy cs = ClientScriptProxy.Current;
            // Minimizes the script and registers it as a startup script on the page type under the
            // given key.
            cs.RegisterStartupScript(Page, Page.GetType(), key, GMapHelper.Minimize(value, true), true);
        }
        
        /// <summary>
        /// The load call differs by request: on first render the load function is tied to window
        /// load, and on postback it is started from a 200 ms timer. The whole text is registered
        /// under GMap_Id, so each map on a page gets its own script.
        /// </summary>
        private void CreateControlJavascript()
        {
            string core = BuildJavascriptCore();
            string load;
            if (Page.IsPostBack)
            {
                // The name is passed to setTimeout as code, so it must be callable as written;
                // BuildJavascriptCore writes the same text straight after 'function', so it
                // carries its own parameter list.
                load = string.Format("setTimeout('{0}', 200);", getGMapLoadFunctionName());
            }
            else
            {
                load = GMapHelper.Minimize(JavascriptInitialization(), true);
            }

            string js = core + load;

            ClientScriptProxy cs = ClientScriptProxy.Current;
            cs.RegisterStartupScript(Page, Page.GetType(), GMap_Id, js, true);
        }
        /// <summary>
        /// Script layout: per-map properties, the global map variable (and geocoder variable), then
        /// the load function holding everything that needs the map object, then the global
        /// functions gathered in sbOldScriptMethod. CreateJavascriptArrays produces no text, but it
        /// must run before GenerateJavascriptManager, since the listeners it adds are written out
        /// there.
        /// </summary>
        private string BuildJavascriptCore()
        {
            StringBuilder sbOut = new StringBuilder();
            // Collects functions that must sit at top level; it is passed by ref down to the
            // movement, travel and custom-script builders.
            StringBuilder sbOldScriptMethod = new StringBuilder();

            sbOut.Append(CreateCurrentGMapJavascriptProperties());            

            sbOut.AppendFormat("var {0};", GMap_Id);
            if (enableGeoCoding)
            {
                sbOut.AppendFormat("var geocoder_{0};", GMap_Id);
            }
            sbOut.Append(this.CreateJavascriptArrays());

            sbOut.AppendFormat("function {0}", getGMapLoadFunctionName());
            sbOut.Append("{if (GBrowserIsCompatible()){");
            // Leaves the load function early when the map div is not on the page, so nothing runs
            // against a missing container.
            sbOut.AppendFormat("var mapDOM = document.getElementById('{0}'); if (!mapDOM) return;", GMap_Id);
            // Assigns the global declared above, so the global helpers in sbOldScriptMethod reach
            // the map once load has run; the options text from BuildGMapOptions sits directly
            // after mapDOM in the constructor call.
            sbOut.AppendFormat("{0} = new GMap2(mapDOM{1});", GMap_Id, BuildGMapOptions());            
            if (enableGeoCoding)
            {
                sbOut.AppendFormat("geocoder_{0} = new GClientGeocoder();", GMap_Id);
            }
            if (enableStore)
            {
                // Binds a client Store object to the hidden field GMap_Id plus _Store that
                // CreateHiddenControls emits.
                sbOut.AppendFormat("var store = new Store('{0}'); ", HiddenFieldStoreId);
            }

            sbOut.Append(GenerateJavascriptManager(ref sbOldScriptMethod));

            sbOut.Append("}}");

            // Appended after the load function closes, so the movement and travel helpers and
            // custom script are global rather than local to load.
            sbOut.Append(sbOldScriptMethod);

            return sbOut.ToString();
        }
        /// <summary>
        /// Used only on first render; addEvent comes from the common scripts registered earlier.
        /// </summary>
        private string JavascriptInitialization()
        {
            return string.Format(@"
                addEvent(window,'load',load_{0});
                    ", GMap_Id);
        }
        /// <summary>
        /// Markup order: optional geocoding box, optional direction inputs, then three nested divs
        /// of equal size, then the hidden fields. The outer div carries ClientID and UniqueID, the
        /// middle one carries GMap_Id and is where GMap2 is built, and the inner grey one holds the
        /// NonProfessionalDivMessage text. With Width 500px and Height 300px, all three get
        /// width:500px; height:300px.
        /// </summary>
        private string CreateDiv()
        {            
            StringBuilder creaDiv = new StringBuilder();

            if (enableGeoCoding)
            {
                creaDiv.Append(CreateGeoCode());
            }
            if (enableGDirection)
            {
                creaDiv.Append(CreateGDirection());
            }

            creaDiv.AppendFormat("<div id=\"{0}\" name=\"{1}\" style=\"width:{2}; height:{3};\">", ClientID, UniqueID, Width, Height);
            creaDiv.AppendFormat("<div id=\"{0}\" style=\"width:{1}; height:{2};\">", GMap_Id, Width, Height);
            creaDiv.AppendFormat("<div style=\"font-size: 12px; font-family: Arial; background-color: #dcdcdc;width:{0}; height:{1};\">", Width, Height);

            NonProfessionalDivMessage(creaDiv);

            creaDiv.Append("</div>");
            creaDiv.Append("</div>");
            creaDiv.Append("</div>");
            creaDiv.Append(CreateHiddenControls());

            return creaDiv.ToString();
        }
        /// <summary>
        /// Reached only when gDirection is set. With autoGenerate it also returns the from and to
        /// boxes, the button and the result div. Otherwise those elements must already exist under
        /// the configured ids, since the registered script looks them up by id and sets the
        /// button's onclick.
        /// </summary>
        private string CreateGDirection()
        {
            StringBuilder creaGDirection = new StringBuilder();

            if (gDirection.autoGenerate)
            {
                creaGDirection.AppendFormat(@"
                {0}<input type=""text"" id=""{1}"" onkeypress=""return Subgurim_GDirection{6}(this, event);""></input>
                {2}<input type=""text"" id=""{3}"" onkeypress=""return Subgurim_GDirection{6}(this, event);""></input>
                <input type=""button"" value=""{4}"" id=""{5}"">
                <div id=""{7}""></div>
            ", gDirection.fromText, gDirection.fromElementId, gDirection.toText, gDirection.toElementId, gDirection.buttonText, gDirection.buttonElementId, GMap_Id, gDirection.divElementId);
            }

            ClientScriptProxy cs = ClientScriptProxy.Current;

            // The shared route script is registered once per page after checking its key, while
            // the wiring below is registered per map under GMap_Id plus creaGDirection.
            if (!cs.IsStartupScriptRegistered(Page, Page.GetType(), "Subgurim_GDirection"))
                cs.RegisterStartupScript(Page, Page.GetType(), "Subgurim_GDirection", GMapHelper.Minimize(GDirection.JS(), false), true);

            // Boolean options are written as lowercase true or false literals so the call is valid
            // script. A button click and Enter in either box make the same
            // Subgurim_GDirection_load call, with the map variable first. The per-map
            // Subgurim_GDirection plus GMap_Id name matches the onkeypress attributes above.
            string js = string.Format(@"
                var gDirectionButton{0} = document.getElementById('{1}');
                var gDirectionFrom{0} = document.getElementById('{2}');
                var gDirectionTo{0} = document.getElementById('{3}');

                gDirectionButton{0}.onclick = function() {{ Subgurim_GDirection_load({0}, '{4}', '{2}', '{3}', '{5}', {6}, {7}, {8}, {9}, '{10}'); }};

                function Subgurim_GDirection{0}(tb, evt) 
                {{ 
                    var bRet = keyPress_tb__XX(tb, evt);
                    if (!bRet)
                    {{
                        Subgurim_GDirection_load({0}, '{4}', '{2}', '{3}', '{5}', {6}, {7}, {8}, {9}, '{10}'); 
                    }}
                    return bRet;
                }}

                ", GMap_Id, gDirection.buttonElementId, gDirection.fromElementId, gDirection.toElementId,
            gDirection.divElementId, gDirection.locale, gDirection.preserveViewport ? "true" : "false", gDirection.travelMode,
            gDirection.avoidHighways ? "true" : "false", gDirection.clearMap ? "true" : "false", gDirection.errorMessage);

            cs.RegisterStartupScript(Page, Page.GetType(), GMap_Id + "creaGDirection", GMapHelper.Minimize(js, true), true);
            return GMapHelper.Minimize(creaGDirection.ToString(), true);
        }
        /// <summary>
        /// Reached only when geoCoding is set. Returns an inline script block, then a label, a text
        /// box with id GMap_Id plus _q, and a button. Enter or a click runs GMap_Id plus
        /// buscarSitio, which asks geocoder_ plus GMap_Id for the box's text and hands the reply to
        /// addAddressToMap_ plus GMap_Id.
        /// </summary>
        private string CreateGeoCode()
        {
            StringBuilder creaGeoCode = new StringBuilder();

            // The alert shows the configured errorText as a quoted string, or the response status
            // code when showErrorCode is on. Options from GetOptions run before getLocations. The
            // first placemark is read with coordinates[1] as latitude and coordinates[0] as
            // longitude into point; the callback stays open here and is closed by the two braces
            // below.
            creaGeoCode.AppendFormat(@"

                <script type=""text/javascript"">
                    function {0}buscarSitio()
                    {{
                        var q = document.getElementById('{1}');
                        {5}
                        {2}.getLocations(q.value, {3});
                    }}

                    function {3}(response)
                    {{
                        if (!response || response.Status.code != 200) 
                    {{
                        alert({4});
                    }}
                    else
                    {{
                        place = response.Placemark[0];
                        point = new GLatLng(place.Point.coordinates[1], place.Point.coordinates[0]);

                ", GMap_Id, (GMap_Id + "_q"), "geocoder_" + GMap_Id, "addAddressToMap_" + GMap_Id, ((!geoCoding.showErrorCode) ? string.Format("'{0}'", geoCoding.errorText) : "response.Status.code"), geoCoding.GetOptions("geocoder_" + GMap_Id));

            // A GMove and a GMarker whose script hooks are set to point render code that pans to
            // the found place and marks it, reusing those classes' own script output.
            GMove movimiento = new GMove();
            movimiento.javascript_goTo = "point";
            creaGeoCode.AppendFormat(movimiento.ToString(GMap_Id));

            GMarker marker = new GMarker();
            marker.javascript_GLatLng = "point";

            // Display choice: an info window showing place.address (opened on load when
            // openedOnLoad is set), a map blow-up on the marker, or a plain marker for any other
            // value.
            if (geoCoding.show == GeoCoding.ShowEnum.infowindow)
            {
                GInfoWindow infowindow = new GInfoWindow();
                infowindow.gMarker = marker;
                infowindow.opened = geoCoding.openedOnLoad;
                infowindow.javascript = "place.address";
                creaGeoCode.Append(infowindow.ToString(GMap_Id));
            }
            else
            {
                if (geoCoding.show == GeoCoding.ShowEnum.mapBlowUp)
                {
                    GShowMapBlowUp mapBlowUp = new GShowMapBlowUp(marker);
                    creaGeoCode.Append(mapBlowUp.ToString(GMap_Id));
                }
                else
                {
                    creaGeoCode.Append(marker.ToString(GMap_Id));
                }
            }

            // Closes the else branch and the callback function opened in the first format block.
            creaGeoCode.Append("}");
            creaGeoCode.Append("}");
            creaGeoCode.AppendFormat(@"
                function {0}geoCodingKeyPress_tb__XX(tb, evt)
                {{
                    var bRet = keyPress_tb__XX(tb, evt);
                    if (!bRet)
                    {{
                        {0}buscarSitio();
                    }}
                    return bRet;
                }}

            ", GMap_Id);

            creaGeoCode.Append("</script>");

            // Label text comes from infoText and button text from buttonText.
            creaGeoCode.AppendFormat("{0}: ", geoCoding.infoText);
            creaGeoCode.AppendFormat("<input type=\"text\" id=\"{0}\" size=\"40\" onkeypress=\"return {1}geoCodingKeyPress_tb__XX(this, event);\" />", GMap_Id + "_q", GMap_Id);
            creaGeoCode.AppendFormat("<input type=\"button\" id=\"{0}\" value=\"{2}\" onclick=\"{3}buscarSitio({1})\" />", GMap_Id + "_find", GMap_Id + "_q", geoCoding.buttonText, GMap_Id);

            return creaGeoCode.ToString();
        }
        /// <summary>
        /// Field names are HiddenFieldEventSufix plus the eventID number (maptype 0, zoom 1, move
        /// 2), so for a map id map1 the move field is map1_Event2. LoadPostData reads the same
        /// names, and updateValues from CreatePostBackHandler fills them; both sides depend on
        /// enablePostBackPersistence.
        /// </summary>
        private string CreateHiddenControls()
        {
            StringBuilder sb = new StringBuilder();
            if (enablePostBackPersistence)
            {
                sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\"></input>", this.HiddenFieldEventSufix + ((int)eventID.move).ToString());
                sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\"></input>", this.HiddenFieldEventSufix + ((int)eventID.maptype).ToString());
                sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\"></input>", this.HiddenFieldEventSufix + ((int)eventID.zoom).ToString());
            }

            if (enableStore)
            {
                // The store field starts out holding the server's current Store contents, so the
                // client Store begins from them.
                sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\"></input>", this.HiddenFieldStoreId, this.Store.GetString());
            }

            return sb.ToString();
        }
        /// <summary>
        /// Returns no text; its effect is three map listeners that keep
        /// GMapsProperties[GMap_Id]['overlayArray'] current. addoverlay pushes the overlay,
        /// removeoverlay drops it by id through removeGMapElementById, and clearoverlays resets the
        /// array. With source GMap_Id, they are written before any element is created and so see
        /// each later addOverlay.
        /// </summary>
        private string CreateJavascriptArrays()
        {
            if (enableGetGMapElementById)
            {
                GListener overlayAdd_Listener = new GListener(GMap_Id, GListener.Event.addoverlay,
                    string.Format(@"function(overlay) {{ if(overlay) {{ GMapsProperties['{0}']['overlayArray'].push(overlay); }} }}", GMap_Id));

                GListener overlayRemove_Listener = new GListener(GMap_Id, GListener.Event.removeoverlay,
                    string.Format(@"function(overlay) {{ removeGMapElementById('{0}',overlay.id) }}", GMap_Id));

                GListener overlayClear_Listener = new GListener(GMap_Id, GListener.Event.clearoverlays,
                    string.Format(@"function() {{ GMapsProperties['{0}']['overlayArray'] = new Array(); }}", GMap_Id));

                this.addListener(overlayAdd_Listener);
                this.addListener(overlayClear_Listener);
                this.addListener(overlayRemove_Listener);
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs first in the map script, so GMapsProperties[GMap_Id] exists before any listener or
        /// server event reads it. GMapsProperties_ plus GMap_Id is a shortcut to the same object,
        /// and enableStore is written as lowercase true or false.
        /// </summary>
        private string CreateCurrentGMapJavascriptProperties()
        {
            StringBuilder sb = new StringBuilder();


            sb.AppendFormat(@"
                    GMapsProperties['{0}'] = {{}};
                    var GMapsProperties_{0} = GMapsProperties['{0}'];
                    GMapsProperties_{0}['enableStore'] = {1};
                    GMapsProperties_{0}['overlayArray'] = new Array();
                ", GMap_Id, enableStore.ToString().ToLower());

            if (enableServerEvents)
            {
                // ajaxSend reads this message to decide whether to show the progress control;
                // UniqueID is stored only for AspNetPostBack, where serverEvent.send passes it to
                // __doPostBack.
                sb.AppendFormat("GMapsProperties_{0}['ajaxUpdateProgressMessage'] = '{1}';", GMap_Id, ajaxUpdateProgressMessage);

                if (serverEventsType == ServerEventsTypeEnum.AspNetPostBack)
                    sb.AppendFormat("GMapsProperties_{0}['UniqueID'] = '{1}';", GMap_Id, UniqueID);
            }

            return GMapHelper.Minimize(sb.ToString(), false);
        }

        private string BuildGMapOptions()
        {
            // Gathers the GMap2 constructor options in a fixed order: map types, cursors,
            // GoogleBar options, then background color.
            JSONCollection jsonCollection = new JSONCollection();

            GMapOptionsMapTypes(jsonCollection);
            GMapOptionsCustomCursor(jsonCollection);
            GMapOptionsGoogleBarOptions(jsonCollection);
            GMapOptionsOthers(jsonCollection);

            return jsonCollection.ToString();
        }

        private void GMapOptionsGoogleBarOptions(JSONCollection collection)
        {
            // Nullable values for GoogleBarOptions settings.
            collection.Add("googleBarOptions", gGoogleBarOptions, gGoogleBarOptions != null);
        }

        private void GMapOptionsCustomCursor(JSONCollection jsonCollection)
        {
            if (gCustomCursor != null)
            {
                jsonCollection.Add("draggableCursor", gCustomCursor.draggableCursor, gCustomCursor.draggableCursor != cursor.none, typeof(string));
                jsonCollection.Add("draggingCursor", gCustomCursor.draggingCursor, gCustomCursor.draggingCursor != cursor.none, typeof(string));
            }
        }

        private void GMapOptionsMapTypes(JSONCollection jsonCollection)
        {
            // Only subclasses pass map types as a constructor option: the stored mapTypes values
            // as an array, or the subclass default when none are stored. A plain GMap adds its
            // types with addMapType in CreateGMapTypes instead, so the two paths never both run.
            if (GetType() != typeof(GMap))
            {
                string sMapTypes;
                if (mapTypes != null && mapTypes.Count > 0)
                {
                    sMapTypes = JSONCollection.ToJSONArrayFromICollection(mapTypes.Values);
                }
                else
                {
                    sMapTypes = GGenericType.defaultType(GetType());
                }

                jsonCollection.Add("mapTypes", sMapTypes);
            }
        }

        private void GMapOptionsOthers(JSONCollection jsonCollection)
        {
            // Background color is set only for professional use and only when BackColor is not
            // Color.Empty. It is written as uppercase hex #RRGGBB: R=255, G=128, B=0 gives
            // #FF8000.
            if (isProfessional)
            {
                jsonCollection.Add("backgroundColor",
                    string.Format("#{0:X2}{1:X2}{2:X2}",BackColor.R, BackColor.G, BackColor.B),
                    BackColor != Color.Empty, typeof(string));
            }
        }

        /// <summary>
        /// Returns the body of the load function and adds global helpers to sbOut.
        /// CreatePostBackHandler and CreateAJAX both add listeners and must come before
        /// GenerateJavascriptCore, which writes the listeners out. CreateCustomJS writes to sbOut,
        /// not to the returned body.
        /// </summary>
        internal string GenerateJavascriptManager(ref StringBuilder sbOut)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.CreatePostBackHandler());
            this.CreateAJAX();

            sb.Append(this.GenerateJavascriptCore(ref sbOut));
            this.CreateCustomJS(sbOut);

            return sb.ToString();
        }
        /// <summary>
        /// The order here is the order of execution in the browser. Centering comes first, then map
        /// listeners, so overlay tracking is attached before any overlay is added. Listeners on
        /// other sources come after every element is created. customInsideJS and contextInsideJS
        /// run last.
        /// </summary>
        private string GenerateJavascriptCore(ref StringBuilder sbOut)
        {
            StringBuilder core = new StringBuilder();

            core.Append(this.CreateCenter());
            core.Append(CreateListeners(true));

            core.Append(this.CreateSeveralProperties());

            core.Append(this.CreateGMapTypes());
            core.Append(this.CreateCustomOverlays());
            core.Append(this.CreateControls());
            core.Append(this.CreateGOverViewMap());
            core.Append(CreateGHierarchicalMapTypeControl());
            core.Append(this.CreateAdsManager());
            core.Append(this.CreateMarkers());
            core.Append(this.CreateGInfoWindows());
            core.Append(this.CreateGInfoWindowTabs());
            core.Append(this.CreateGShowMapBlowUp());
            // Movements and travels also add global helper functions to sbOut besides their inline
            // calls.
            core.Append(this.CreateMovements(ref sbOut));
            core.Append(this.CreateTravels(ref sbOut));
            core.Append(this.CreatePolylines());
            core.Append(this.CreatePolygons());
            core.Append(this.CreateGGroundOverlays());
            core.Append(this.CreateGScreenOverlays());
            core.Append(CreateMarkerManager());
            core.Append(this.CreateGTileLayerOverlays());
            core.Append(this.CreateGLayers());

            core.Append(this.CreateGGeoXML());

            core.Append(CreateListeners(false));


            core.Append(customInsideJS.ToString());
            core.Append(contextInsideJS.ToString());

            return core.ToString();
        }

        private string CreateAdsManager()
        {
            if (adsManager == null)
            {
                return string.Empty;
            }

            return adsManager.ToString(GMap_Id);
        }

        private string CreateGMapTypes()
        {
            StringBuilder map = new StringBuilder();

            // Only a plain GMap adds types here; for subclasses the stored types already went into
            // the constructor options.
            if (GetType() == typeof(GMap))
            {
                foreach (string maptype in mapTypes.Values)
                {
                    map.AppendFormat("{0}.addMapType({1});", GMap_Id, maptype);
                }
            }

            foreach (GCustomMapType gcmp in customMapTypes)
            {
                map.Append(gcmp.ToString(GMap_Id));
            }

            return map.ToString();
        }
        private string CreateGGeoXML()
        {
            StringBuilder kml = new StringBuilder();
            foreach (GGeoXml kmlFile in gGeoXMLs)
            {
                kml.Append(kmlFile.ToString(GMap_Id));
            }
            return kml.ToString();
        }
        private string CreateCenter()
        {
            StringBuilder createCenter = new StringBuilder();
            // Formats with the US culture so coordinates use a dot: lat 40.4, lng -3.7 and zoom 5
            // give setCenter(new GLatLng(40.4, -3.7), 5, followed by the type expression
            // GGenericType.getType picks for this control type and mapType.
            createCenter.AppendFormat(GMapHelper.UsCulture, "{0}.setCenter(new GLatLng({1}, {2}), {3}, {4});", GMap_Id, GCenter.lat, GCenter.lng, GZoom, GGenericType.getType(this.GetType(),(int)mapType));
            return createCenter.ToString();
        }
        private string CreateSeveralProperties()
        {
            // Each switch adds one call on the map; dragging is written only when off
            // (disableDragging), the others only when on.
            StringBuilder sb = new StringBuilder();

            if (enableDoubleClickZoom)
            {
                sb.AppendFormat("{0}.enableDoubleClickZoom();", GMap_Id);
            }

            if (enableContinuousZoom)
            {
                sb.AppendFormat("{0}.enableContinuousZoom();", GMap_Id);
            }

            if (enableGKeyboardHandler)
            {
                sb.AppendFormat("new GKeyboardHandler({0});", GMap_Id);
            }

            if (enableGoogleBar)
            {
                sb.AppendFormat("{0}.enableGoogleBar();", GMap_Id);
            }

            if (!enableDragging)
            {
                sb.AppendFormat("{0}.disableDragging();", GMap_Id);
            }

            if (enableHookMouseWheelToZoom)
            {
                sb.AppendFormat("{0}.enableScrollWheelZoom();", GMap_Id);
            }

            if (enableGTrafficOverlay)
            {
                sb.AppendFormat("{0}.addOverlay(new GTrafficOverlay());", GMap_Id);
            }

            return sb.ToString();
        }
        private string CreateCustomOverlays()
        {
            StringBuilder overlays = new StringBuilder();
            foreach (GCustomOverlay customOverlay in customOverlays)
            {
                overlays.Append(customOverlay.ToString(GMap_Id));
            }
            return overlays.ToString();
        }
        private string CreateControls()
        {
            StringBuilder sbOut = new StringBuilder();

            // Skips the GOverviewMapControl entry when gOverViewMap is set, since
            // CreateGOverViewMap renders the overview itself; without gOverViewMap every control
            // is rendered.
            bool hasOverViewMap = gOverViewMap != null;

            foreach (KeyValuePair<string, GControl> kvp in GControls)
            {
                if (!hasOverViewMap || kvp.Value.name != GControl.GetControl(GControl.preBuilt.GOverviewMapControl))
                {
                    sbOut.Append(kvp.Value.ToString(GMap_Id));
                }
            }
            return sbOut.ToString();
        }
        /// <summary>
        /// Enables all the Listeners
        /// </summary>
        private string CreateListeners(bool mapListener)
        {
            StringBuilder sbAux = new StringBuilder();

            foreach (GListener Listener in listeners)
            {
                // GenerateJavascriptCore calls this with true and then false, and each listener
                // matches exactly one of the two, so it is written once.
                if ((mapListener && Listener.source == GMap_Id) ||
                    (!mapListener && Listener.source != GMap_Id))
                {
                    sbAux.Append(Listener.ToString());
                }
            }
            return GMapHelper.Minimize(sbAux.ToString(), false);
        }

        /// <summary>
        /// Creates the GMarkers
        /// </summary>
        private string CreateMarkers()
        {
            StringBuilder markers = new StringBuilder();

            foreach (GMarker gMarker in gMarkers)
            {
                markers.Append(gMarker.ToString(GMap_Id));
            }
            return markers.ToString();
        }

        /// <summary>
        /// Emits nothing for an empty list. Otherwise two global helpers go to sbOut, and the load
        /// function gets a movements array of quoted entries plus one call that schedules them all
        /// at once. Times add up: deltas of 1000, 500 and 2000 ms give timers at 1000, 1500 and
        /// 3500 ms.
        /// </summary>
        private string CreateMovements(ref StringBuilder sbOut)
        {
            string movimientos = String.Empty;
            if (movements.Count > 0)
            {
                sbOut.AppendFormat("function movement_setTimeout_Aux_{0}(a,b,t,pt)", GMap_Id);
                sbOut.Append("{window.setTimeout(function() {");

                // pt equal to 1 pans to the point (a, b); any other value passes a and b to
                // panDirection. The fields arrive as strings, and '1' == 1 holds in script.
                sbOut.Append("if (pt == 1){");
                sbOut.AppendFormat(GMapHelper.UsCulture, "{0}.panTo(new GLatLng(a,b));", GMap_Id);
                sbOut.Append("}else{");
                sbOut.AppendFormat(GMapHelper.UsCulture, "{0}.panDirection(a,b);", GMap_Id);
                sbOut.Append("}");

                sbOut.Append("}");
                sbOut.Append(", t);");
                sbOut.Append("}");

                sbOut.AppendFormat("function movement_setTimeout_{0}(mov)", GMap_Id);
                // Each entry is split on commas, and its fields are read in the order a, b, t, pt.
                sbOut.Append("{for (i = 0; i<mov.length; i++){");
                sbOut.Append("var _aux = mov[i].split(',');");
                sbOut.AppendFormat("movement_setTimeout_Aux_{0}(_aux[0],_aux[1],_aux[2],_aux[3]);", GMap_Id);
                sbOut.Append("}");
                sbOut.Append("}");

                StringBuilder movimientosAux = new StringBuilder();
                movimientosAux.Append("var movements = new Array(");

                int ms = 0;
                int i = 0;
                int total = movements.Count;

                foreach (GMove movement in movements)
                {
                    ms += movement.deltaMiliseconds;

                    movimientosAux.Append('"');
                    movimientosAux.Append(movement.ToString(ms));
                    movimientosAux.Append('"');
                    // Commas go between entries only, none after the last.
                    if (((++i) < total))
                    {
                        movimientosAux.Append(",");
                    }
                }

                movimientosAux.Append(");");
                movimientosAux.AppendFormat("movement_setTimeout_{0}(movements);", GMap_Id);

                movimientos = movimientosAux.ToString();
            }

            return movimientos;
        }

        private string CreateTravels(ref StringBuilder sbOut)
        {
            StringBuilder viajes = new StringBuilder();
            if (travels.Count > 0)
            {
                // viaje_<map>(from, to, kph, delay): after delay ms, pans the map from one point to
                // the other in steps of 100 ms, taking as long as the distance needs at kph.
                sbOut.AppendFormat("function viaje_{0}(from,to,kph,delay)", GMap_Id);
                // Example: 1000 m at 36 km/h is 10 m/s, so ms is 100000 and steps is 1000. The
                // loop then pans every 100 ms, from delay onward, to the point at fraction i/1000
                // of the way. For zero distance steps is 1, so two pans land at delay.
                sbOut.Append("{var ms = from.distanceFrom(to) / (kph / 3.6) * 1000;");
                sbOut.Append("var steps = Math.max(1, Math.ceil(ms / 100));");
                sbOut.Append("for (var i = 0; i <= steps; i++){(function(f){window.setTimeout(function() {");
                sbOut.AppendFormat("{0}.panTo(new GLatLng(from.lat() + (to.lat() - from.lat()) * f, from.lng() + (to.lng() - from.lng()) * f));", GMap_Id);
                sbOut.Append("}, delay + f * ms);})(i / steps);}}");

                // Starts at 0 and is passed by reference, so each travel's ToString can push back
                // the start of the next one.
                int delay = 0;
                foreach (GTravel travel in travels)
                {
                    viajes.Append(travel.ToString(GMap_Id, ref delay));
                }
            }

            return viajes.ToString();
        }

        /// <summary>
        /// Creates the GPolylines
        /// </summary>
        private string CreatePolylines()
        {
            StringBuilder polylines = new StringBuilder();
            foreach (GPolyline gPolyline in this.polylines)
            {
                polylines.Append(gPolyline.ToString(GMap_Id));
            }
            return polylines.ToString();
        }

        /// <summary>
        /// Creates the GPolygons
        /// </summary>
        private string CreatePolygons()
        {
            StringBuilder polygons = new StringBuilder();
            foreach (GPolygon gPolygon in this.polygons)
            {
                polygons.Append(gPolygon.ToString(GMap_Id));
            }
            return polygons.ToString();
        }

        /// <summary>
        /// Creates the Ground Overlays
        /// </summary>
        private string CreateGGroundOverlays()
        {
            StringBuilder groundOverlays = new StringBuilder();
            foreach (GGroundOverlay gGroundOverlay in gGroundOverlays)
            {
                groundOverlays.Append(gGroundOverlay.ToString(GMap_Id));
            }
            return groundOverlays.ToString();
        }

        /// <summary>
        /// Creates the Screen Overlays
        /// </summary>
        private string CreateGScreenOverlays()
        {
            StringBuilder screenOverlays = new StringBuilder();
            foreach (GScreenOverlay overlay in gScreenOverlays)
            {
                screenOverlays.Append(overlay.ToString(GMap_Id));
            }
            return screenOverlays.ToString();
        }

        /// <summary>
        /// Creates the OverViewMap
        /// </summary>
        private string CreateGOverViewMap()
        {
            if (gOverViewMap != null)
            {
                return gOverViewMap.ToString(GMap_Id);
            }

            return string.Empty;
        }

        private string CreateGHierarchicalMapTypeControl()
        {
            if (gHierarchicalMapTypeControl != null)
            {
                return gHierarchicalMapTypeControl.ToString(GMap_Id);
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates the MarkerManager
        /// </summary>
        private string CreateMarkerManager()
        {

            if (markerManager != null)
            {
                return markerManager.ToString(GMap_Id);
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates the Tile Layer Overlays
        /// </summary>
        private string CreateGTileLayerOverlays()
        {
            StringBuilder gTileLayerOverlaysAux = new StringBuilder();
            foreach (GTileLayerOverlay tileLayerOverlay in gTileLayerOverlays)
            {
                gTileLayerOverlaysAux.Append(tileLayerOverlay.ToString(GMap_Id));
            }
            return gTileLayerOverlaysAux.ToString();
        }

        private string CreateGLayers()
        {
            StringBuilder gLayersAux = new StringBuilder();
            foreach (GLayer gLayer in gLayers.Values)
            {
                gLayersAux.Append(gLayer.ToString(GMap_Id));
            }
            return gLayersAux.ToString();
        }

        private void CreateCustomJS(StringBuilder sbOut)
        {
            // Written to sbOut, so it runs at top level as soon as the startup script runs. At
            // that point the map variable is declared, but the load function has not yet created
            // the map.
            if (customJS.Length > 0)
            {
                sbOut.AppendFormat("if (GBrowserIsCompatible()) {{{0}}}", customJS);
            }
        }
        private void CreateAJAX()
        {
            // Adds one map listener per server event that has a subscribed handler in Events;
            // nothing is added when server events are off.
            if (enableServerEvents)
            {
                // One click listener serves plain map clicks and marker, polygon and polyline
                // clicks; it is added when any of those four handlers is subscribed.
                if (Events[GListener.Event.click.ToString()] != null ||
                    Events[event_MarkerClick] != null ||
                    Events[event_PolygonClick] != null ||
                    Events[event_PolylineClick] != null)
                {
                    // Only the click listener passes the AspNetPostBack flag, and overlays whose
                    // gtype is not marker, polygon or polyline are forced to the AJAX path. The
                    // overlay's position comes from getLatLng; when that throws, the map center is
                    // sent instead, followed by the overlay id. A click on empty map sends only
                    // the point.
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.click,
                            string.Format(@"
                        function(overlay, point)
                        {{
                            var ev = new serverEvent(null, {1}, {0}, {2});
                            if (overlay)
                            {{
                                if (!overlay.gtype || ((overlay.gtype != 'marker') && (overlay.gtype != 'polygon') && (overlay.gtype != 'polyline')))
                                {{
                                    ev.isAspNetPostBack(false);
                                }}
                                try
                                {{
                                    ev.addArg(overlay.getLatLng());
                                    ev.addArg(overlay.id);
                                }}
                                catch (e)
                                {{
                                    ev.addArg({1}.getCenter());
                                    ev.addArg(overlay.id);
                                }}
                            }}
                            else if (point)
                            {{
                                ev.addArg(point);
                            }}

                            ev.send();
                        }}
                    ", (int)GListener.Event.click, GMap_Id, isAspNetPostBackServerEventsType.ToString().ToLower())));
                }

                // These listeners pass no postback flag, so aspNetPostBack stays undefined and
                // send uses ajaxSend for them.
                if (Events[GListener.Event.movestart.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.movestart,
                            string.Format(@"
                        function()
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            ev.send();
                        }}
                    ", (int)GListener.Event.movestart, GMap_Id)));
                }

                if (Events[GListener.Event.moveend.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.moveend,
                            string.Format(@"
                        function()
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            ev.send();
                        }}
                    ", (int)GListener.Event.moveend, GMap_Id)));
                }

                if (Events[GListener.Event.dragstart.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.dragstart,
                            string.Format(@"
                        function()
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            ev.send();
                        }}
                    ", (int)GListener.Event.dragstart, GMap_Id)));
                }

                if (Events[GListener.Event.dragend.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.dragend,
                            string.Format(@"
                        function()
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            ev.send();
                        }}
                    ", (int)GListener.Event.dragend, GMap_Id)));
                }

                // Sends the new type's URL argument as the only extra argument.
                if (Events[GListener.Event.maptypechanged.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.maptypechanged,
                            string.Format(@"
                        function()
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            var _type = {1}.getCurrentMapType().getUrlArg();
                            ev.addArg(_type);
                            ev.send();
                        }}
                    ", (int)GListener.Event.maptypechanged, GMap_Id)));
                }

                // zoomend gets the old and new zoom levels, and both are sent, old first.
                if (Events[GListener.Event.zoomend.ToString()] != null)
                {
                    this.addListener(
                        new GListener(GMap_Id, GListener.Event.zoomend,
                            string.Format(@"
                        function(zoom,zoom2)
                        {{
                            var ev = new serverEvent(null, {1}, {0});
                            ev.addArg(zoom);
                            ev.addArg(zoom2);
                            ev.send();
                        }}
                    ", (int)GListener.Event.zoomend, GMap_Id)));
                }
            }
        }
        private string CreateAJAXAux()
        {
            // Page-wide client side of server events. send returns at once when the event has no
            // map. It builds: event number, '|', the common values joined by the separator, '|',
            // then the optional event name and extra args joined the same way. Common values are
            // container id, center, south-west and north-east corners, zoom, map type URL
            // argument, and the store string when enableStore is on. ajaxSend posts two fields to
            // the current URL, shows a progress control when a message is set, and runs a 200
            // reply as script.
            StringBuilder sb = new StringBuilder();
            if (enableServerEvents)
            {
                sb.AppendFormat(@"

                    function CreateXmlHttp() 
                    {{
                        if (typeof XMLHttpRequest != 'undefined') 
                        {{
                            return new XMLHttpRequest();
                        }} 
                        else if (window.ActiveXObject) 
                        {{
                            var aVersions = [ 'MSXML2.XMLHttp.5.0', 'MSXML2.XMLHttp.4.0','MSXML2.XMLHttp.3.0', 'MSXML2.XMLHttp','Microsoft.XMLHttp'];

                            for (var i = 0; i < aVersions.length; i++) 
                            {{
                                try 
                                {{
                                    var oXmlHttp = new ActiveXObject(aVersions[i]);
                                    return oXmlHttp;
                                }} 
                                catch (oError) {{ }}
                            }}
                        }}
                        throw new Error('XMLHttp object could be created.');
                    }}
        
                    function serverEvent(_eventName, _gmap_Id, _event, _aspNetPostBack)
                    {{
                        if (_gmap_Id)
                        {{
                            this.gmap_Id = _gmap_Id;
                            this.sgmap_Id = _gmap_Id.getContainer().id;
                        }}

                        this.event = _event ? _event : {1};
                        this.eventName = _eventName ? _eventName : '';                

                        this.args = new Array();
                        this.aspNetPostBack = _aspNetPostBack;
                    }}

                    serverEvent.prototype.isAspNetPostBack = function(arg)
                    {{
                        this.aspNetPostBack = arg;
                    }} ;

                    serverEvent.prototype.addArg = function(arg)
                    {{
                        this.args.push(arg);
                    }} ;

                    serverEvent.prototype.send = function()
                    {{
                    if (!this.gmap_Id) return;

                    var delim = '{2}';

                    var _commonArgsArray = new Array();
                    _commonArgsArray.push(this.sgmap_Id);
                    _commonArgsArray.push(this.gmap_Id.getCenter());
                    _commonArgsArray.push(this.gmap_Id.getBounds().getSouthWest());
                    _commonArgsArray.push(this.gmap_Id.getBounds().getNorthEast());
                    _commonArgsArray.push(this.gmap_Id.getZoom());
                    _commonArgsArray.push(this.gmap_Id.getCurrentMapType().getUrlArg());

                    if (GMapsProperties[this.sgmap_Id]['enableStore'])
                    {{
                        _commonArgsArray.push(new Store(this.sgmap_Id +'_Store').GetString());
                    }}

                    var _commonArgs = _commonArgsArray.join(delim);
                    
                    var _args = this.event + '|' + _commonArgs + '|';

                    var total = this.args.length;

                        if (this.eventName != '')
                        {{
                            _args += this.eventName;
                            if (total > 0) {{_args += delim}};
                        }}

                        for (var i = 0; i < total; i++)
                        {{
                            _args += this.args[i];
                            if (i < (total - 1))
                            {{
                                _args += delim;
                            }}
                        }}

                        var infoQuery = '{3}='+encodeURIComponent(this.sgmap_Id)+'&{4}='+encodeURIComponent(_args);
                       
                        if (!this.aspNetPostBack)
                        {{
                            ajaxSend(infoQuery, this.sgmap_Id, this.gmap_Id);
                        }}
                        else
                        {{  
                            var gmap_UniqueID = GMapsProperties[this.sgmap_Id]['UniqueID'];
                            __doPostBack(gmap_UniqueID, _args);
                        }}
                    }} ;

                    function ajaxSend(infoQuery, sgmap_Id, gmap_Id)
                    {{
                        var xmlHttp = CreateXmlHttp();

                        var _href = window.location.href;

                        var myControl;
                        var updateProgressMessage = GMapsProperties[sgmap_Id]['ajaxUpdateProgressMessage'];
                        if (updateProgressMessage && updateProgressMessage!='')
                        {{
                            myControl = new GMapsUpdateProgressControl(updateProgressMessage); 
                            gmap_Id.addControl(myControl);
                        }}

                        xmlHttp.onreadystatechange = function() 
                        {{ 
                            if(xmlHttp.readyState == 4 && xmlHttp.status == 200)
                            {{   
                                eval(xmlHttp.responseText); 
                            if (updateProgressMessage)
                            {{
                                gmap_Id.removeControl(myControl);
                            }}

                            }}
                        }} ;

                        xmlHttp.open('POST', _href, true);
                        xmlHttp.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded; charset=ISO-8859-1');
                        xmlHttp.send(infoQuery);
                    }}    
                ", GMap_Id, (int)GListener.Event.serverEvent, GAjaxServerEventOtherArgs.separator, serverIdKey, serverArgumentsKey);
            }

            return GMapHelper.Minimize(sb.ToString(), true);
        }
        /// <summary>
        /// Creates the GInfoWindows
        /// </summary>
        private string CreateGInfoWindows()
        {
            StringBuilder infoWindows = new StringBuilder();
            foreach (GInfoWindow infoWindow in gInfoWindows)
            {
                infoWindows.Append(infoWindow.ToString(GMap_Id));
            }
            return infoWindows.ToString();
        }
        /// <summary>
        /// Creates the GInfoWindowTabs
        /// </summary>
        private string CreateGInfoWindowTabs()
        {
            StringBuilder infoWindowTabs = new StringBuilder();
            foreach (GInfoWindowTabs infoWindowTab in gInfoWindowTabs)
            {
                infoWindowTabs.Append(infoWindowTab.ToString(GMap_Id));
            }
            return infoWindowTabs.ToString();
        }
        private string CreateGShowMapBlowUp()
        {
            StringBuilder showMapBlowUps = new StringBuilder();
            foreach (GShowMapBlowUp gmb in gShowMapBlowUps)
            {
                showMapBlowUps.Append(gmb.ToString(GMap_Id));
            }
            return showMapBlowUps.ToString();
        }

        #endregion

        #region PostBack
        private string HiddenFieldEventSufix
        {
            // Prefix of the three hidden event fields; the eventID number is appended, giving
            // map1_Event0 for the map type of a map with id map1.
            get { return GMap_Id + "_Event"; }
        }

        private string HiddenFieldStoreId
        {
            // The same id names the hidden store field, the client Store in the load function, the
            // one in serverEvent.send, and the field LoadPostData reads.
            get { return GMap_Id + "_Store"; }
        }


        /// <summary>
        /// LoadPostData always returns false, reporting no change, so nothing is raised here.
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {
        }
        /// <summary>
        /// Reads the hidden fields by their computed names rather than by postDataKey, and applies
        /// them through GetPostBack, where an absent field's null is skipped.
        /// </summary>
        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {

            string event_MapType = postCollection.Get(this.HiddenFieldEventSufix + ((int)eventID.maptype).ToString());
            string event_Zoom = postCollection.Get(this.HiddenFieldEventSufix + ((int)eventID.zoom).ToString());
            string event_Move = postCollection.Get(this.HiddenFieldEventSufix + ((int)eventID.move).ToString());
            string _store = postCollection.Get(HiddenFieldStoreId);

            GetPostBack(event_MapType, event_Move, event_Zoom, _store);

            return false;
        }
        /// <summary>
        /// Handles __doPostBack calls from serverEvent.send. The argument must split on '|' into
        /// exactly three parts, and the first ';'-separated value of the middle part must equal
        /// GMap_Id, the container id the client sends first. Anything else is ignored, including
        /// arguments carrying an extra '|'. A match is passed whole to PostBackManager.
        /// </summary>
        public void RaisePostBackEvent(String eventArgument)
        {
            string[] aEventArgument = eventArgument.Split('|');
            if (aEventArgument.Length == 3)
            {
                string[] aGMap_ElementId = aEventArgument[1].Split(';');
                if (aGMap_ElementId.Length > 0 && aGMap_ElementId[0] == GMap_Id)
                {
                    PostBackManager(eventArgument);
                }
            }
        }
        /// <summary>
        /// The values 0, 1 and 2 name the hidden fields and are the ids passed to updateValues;
        /// both sides take them from this enum.
        /// </summary>
        private enum eventID
        {
            maptype,
            zoom,
            move
        }
        private void GetPostBack(string event_MapType, string event_Move, string event_Zoom, string _store)
        {
            // Empty or missing values leave the matching property unchanged.
            if (!string.IsNullOrEmpty(event_MapType))
            {
                // The posted value is the type's URL argument from the browser; it is turned back
                // into a GTypes value by GGenericType.getType for this control type and set
                // through mapType.
                mapType = (GMapType.GTypes)GGenericType.getType(GetType(), event_MapType);
            }
            if (!string.IsNullOrEmpty(event_Zoom))
            {
                // Convert.ToInt32 throws on a non-numeric value.
                GZoom = Convert.ToInt32(event_Zoom);
            }
            if (!string.IsNullOrEmpty(event_Move))
            {
                // Expects lat,lng as written by the moveend listener: '40.41,-3.7' centers on
                // latitude 40.41, longitude -3.7. The US culture matches the dot decimals of
                // script number text, and any other part count is ignored.
                string[] coordenada = event_Move.Split(',');
                if (coordenada.Length == 2)
                {
                    setCenter(new GLatLng(Convert.ToDouble(coordenada[0].Trim(), GMapHelper.UsCulture), Convert.ToDouble(coordenada[1].Trim(), GMapHelper.UsCulture)));
                }
            }

            if (!string.IsNullOrEmpty(_store))
            {
                // Refills the server Store from the posted hidden field.
                this.Store.FillFromString(_store);
            }
        }
        /// <summary>
        /// Adds three map listeners that copy state into the hidden fields after each change.
        /// maptypechanged writes the type's URL argument, moveend the center as lat,lng, and
        /// zoomend its second argument, the new level. Returns updateValues, which lands in the
        /// load function beside them. Active only with enablePostBackPersistence, the same switch
        /// that creates the fields.
        /// </summary>
        private string CreatePostBackHandler()
        {
            if (enablePostBackPersistence)
            {
                this.addListener(new GListener(GMap_Id, GListener.Event.maptypechanged,
                    string.Format(@"function() {{ 
                        var tipo = {0}.getCurrentMapType();
                        {0}updateValues('{1}', tipo.getUrlArg());}}
                ", GMap_Id, (int)eventID.maptype)));

                this.addListener(new GListener(GMap_Id, GListener.Event.moveend,

                    string.Format(@"function() {{ 
                    var lat = {0}.getCenter().lat();
                    var lng = {0}.getCenter().lng();
                    {0}updateValues('{1}', lat+','+lng); 
                    }}",

                    GMap_Id, (int)eventID.move)));

                this.addListener(new GListener(GMap_Id, GListener.Event.zoomend,
                     string.Format("function(zoom,zoom2){{{0}updateValues('{1}',zoom2); }}", GMap_Id, (int)eventID.zoom)));

                StringBuilder sb = new StringBuilder();

                // Finds the field by prefix plus event id and sets its value; the field exists
                // whenever this runs, because fields and listeners share one switch.
                sb.AppendFormat(@"
                function {0}updateValues(eventId, value)
                {{
                    var item = document.getElementById('{1}'+eventId);
                    item.value = value;
                }}
                ", GMap_Id, HiddenFieldEventSufix);

                return GMapHelper.Minimize(sb.ToString(), true);
            }
            return string.Empty;
        }
        #endregion

    }
}

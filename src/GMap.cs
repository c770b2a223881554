/*
 * Renders a map server control and keeps its feature settings across postbacks. Outside the
 * designer, OnInit obtains the AJAX manager. OnPreRender registers the maps script include and
 * this control's postback handling, and can also make ASP.NET emit the postback script. Render
 * then writes the manager output between the hidden-html prefix and suffix. The reset methods
 * return each feature to its default by replacing the in-memory field and removing that feature's
 * ViewState entry. ToString gives the generated script without going through the page render.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Web.Security;
using System.Security.Permissions;
using Subgurim.Helpers;
using Subgurim.Web;
using GMaps.Classes.Helpers;
using Subgurim.Controls.GoogleMaps;

#endregion

namespace Subgurim.Controles
{
    #region Main class

    /// <summary>
    /// The GMap Object
    /// </summary>
    [DefaultProperty("Key"), DefaultEvent("Click")]
    [ToolboxData("<{0}:GMap runat=server></{0}:GMap>")]
    public partial class GMap : AdvancedBaseGMap, IPostBackEventHandler, IPostBackDataHandler
    {

        #region Constructors


        /// <summary>
        /// Markup declared through ToolboxData creates the control with this parameterless
        /// constructor, so it must stay public and take no arguments.
        /// </summary>
        public GMap()
        {
        }

        /// <summary>
        /// New GMap object
        /// </summary>
        /// <param name="GMap_Id">The ID of the map.</param>
        public GMap(string GMap_Id)
            : this()
        {
            // The id stored here is the one the instance overload of getGMapElementById puts into
            // the script it builds.
            this.GMap_Id = GMap_Id;
        }

        #endregion

        #region Events

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // In the designer no AJAX manager is created, so design-time rendering must not depend
            // on ajax.
            if (!DesignMode)
            {
                ajax = AJAXManager();
            }
        }

        /// <summary>
        /// PreRendering
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // The maps script include is registered before base.OnPreRender runs, using the key,
            // version and language in effect at this point.
            GMapHelper.RegisterClientScriptGMapsInclude(Page, GoogleKey, Version, Language);
            // The map's script posts events back through __doPostBack, which ASP.NET writes only on request.
            if (enableServerEvents && isAspNetPostBackServerEventsType)
                Page.ClientScript.GetPostBackEventReference(this, string.Empty);

            base.OnPreRender(e);
            // Registering for postback makes ASP.NET call this control's postback-data handling on
            // every postback, even when no form field named after the control was posted.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// GMap Render
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            // The designer gets only the placeholder div and no script, so the page still shows
            // where the map sits without running map code.
            if (DesignMode)
            {
                output.WriteLine(CreateDiv());

                return;
            }

            output.WriteLine();
            // The prefix, the manager output and the suffix must be written in this order so the
            // prefix and suffix enclose the map script.
            NonProfesionalHiddenHtmlPrefix(output);            
            output.WriteLine(this.BuildManager());
            NonProfesionalHiddenHtmlSufix(output);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Resets all the Controls and properties to the Default values
        /// </summary>
        public void reset()
        {
            // Each step clears one feature's field and its ViewState entry. Every per-feature
            // reset method defined here is called, including the private resetGLayers. Collections
            // come back as new empty instances, single options come back as null, and value
            // settings return to fixed defaults.
            resetMarkers();
            resetMovements();
            resetTravels();
            resetInfoWindows();
            resetInfoWindowTabs();
            resetShowMapBlowUps();
            resetListeners();
            resetControls();
            resetCenter();
            resetPolylines();
            resetPolygon();
            resetMapType();
            resetGeoCoder();
            resetCustomCursor();
            resetOverViewMap();
            resetCustomOverlays();
            resetMarkerManager();
            resetCustomJS();
            resetCustomInsideJS();
            resetEnableServerEvents();
            resetServerEventsType();
            resetGGeoXMLs();
            resetCustomJS();
            resetGMapTypes();
            resetGCustomMapTypes();
            resetAdsManager();
            resetGGoogleBarOptions();
            resetHierarchicalMapTypeControl();
            resetGTileLayerOverlays();
            resetGLayers();
            resetScreenOverlays();
            resetGroundOverlays();
            resetDirection();
            resetAjaxUpdateProgressMessage();
        }
        /// <summary>
        /// StateBag.Remove drops the saved entry, so the old value is not persisted with the page
        /// or restored on the next postback. Removing a key that is absent does nothing.
        /// </summary>
        protected void reset(string myKey)
        {
            ViewState.Remove(myKey);
        }

        private void resetGLayers()
        {
            // Layers are keyed by string, so the reset leaves an empty dictionary rather than
            // null.
            gLayers = new Dictionary<string, GLayer>();
            reset(GLayerViewstateKey);
        }

        public void resetGTileLayerOverlays()
        {
            gTileLayerOverlays = new List<GTileLayerOverlay>();
            reset(GTileLayerOverlayViewstateKey);
        }

        public void resetHierarchicalMapTypeControl()
        {
            gHierarchicalMapTypeControl = new GHierarchicalMapTypeControl();
            reset(HierarchicalMapTypeControlViewstateKey);
        }

        public void resetGGoogleBarOptions()
        {
            // Unlike the collection resets, optional single objects such as these bar options are
            // cleared to null.
            gGoogleBarOptions = null;
            reset(GGoogleBarOptionsViewstateKey);
        }
        public void resetAdsManager()
        {
            adsManager = null;
            reset(AdsManagerViewstateKey);
        }
        public void resetCustomJS()
        {
            customJS = null;
            reset(CustomJSViewstateKey);
        }
        /// <summary>
        /// Resets the GDirection object.
        /// </summary>
        public void resetDirection()
        {
            gDirection = null;
            reset(DirectionViewstateKey);
        }

        /// <summary>
        /// Resets the GroundOverlays
        /// </summary>
        public void resetGroundOverlays()
        {
            gGroundOverlays = new List<GGroundOverlay>();
            reset(GroundOverlayViewstateKey);
        }

        public void resetScreenOverlays()
        {
            gScreenOverlays = new List<GScreenOverlay>();
            reset(GScreenOverlayViewstateKey);
        }
        public void resetGGeoXMLs()
        {
            gGeoXMLs = new List<GGeoXml>();
            reset(GGeoXMLsViewstateKey);
        }
        public void resetCustomInsideJS()
        {
            customInsideJS = null;
            reset(CustomInsideJSViewstateKey);
        }
        public void resetMarkerManager()
        {
            markerManager = null;
            reset(MarkerManagerViewstateKey);
        }
        /// <summary>
        /// Resets the CustomOverlay
        /// </summary>
        public void resetCustomOverlays()
        {
            customOverlays = new List<GCustomOverlay>();
            reset(CustomOverlaysViewstateKey);
        }
        /// <summary>
        /// Resets the OverViewMap
        /// </summary>
        public void resetOverViewMap()
        {
            gOverViewMap = null;
            reset(OverViewMapViewstateKey);
        }
        /// <summary>
        /// Resets the CustomCursor
        /// </summary>
        public void resetCustomCursor()
        {
            gCustomCursor = null;
            reset(CustomCursorViewstateKey);
        }
        /// <summary>
        /// Resets the geoCode
        /// </summary>
        public void resetGeoCoder()
        {
            geoCoding = null;
            reset(GeoCoderViewstateKey);
        }
        /// <summary>
        /// Resets the maptype
        /// </summary>
        public void resetMapType()
        {
            // The map type falls back to the Normal type, not to null.
            mapType = GMapType.GTypes.Normal;
            reset(MapTypeViewstateKey);
        }
        /// <summary>
        /// Set the AjaxUpdateProgressMessage to empty
        /// </summary>
        public void resetAjaxUpdateProgressMessage()
        {
            ajaxUpdateProgressMessage = null;
            reset(AjaxUpdateProgressMessageViewstateKey);
        }
        /// <summary>
        /// Resets the enableServerEvents
        /// </summary>
        public void resetEnableServerEvents()
        {
            // With server events off, the condition in OnPreRender is false, so no postback event
            // reference is requested.
            enableServerEvents = false;
            reset(EnableServerEventsViewstateKey);
        }
        /// <summary>
        /// Resets the serverEventsType
        /// </summary>
        public void resetServerEventsType()
        {
            // The events mode returns to GMapsAjax. OnPreRender forces the postback script only
            // when server events are enabled and isAspNetPostBackServerEventsType holds.
            serverEventsType = ServerEventsTypeEnum.GMapsAjax;
            reset(ServerEventsTypeViewstateKey);
        }
        /// <summary>
        /// Resets the movements
        /// </summary>
        public void resetMovements()
        {
            movements = new List<GMove>();
            reset(MovementsViewstateKey);
        }
        /// <summary>
        /// Resets the travels
        /// </summary>
        public void resetTravels()
        {
            travels = new List<GTravel>();
            reset(TravelsViewstateKey);
        }
        /// <summary>
        /// Resets the MapTypes
        /// </summary>
        public void resetGMapTypes()
        {
            mapTypes = new Dictionary<string, string>();
            reset(MapTypesViewstateKey);
        }
        /// <summary>
        /// Resets the CustomMapType
        /// </summary>
        public void resetGCustomMapTypes()
        {
            customMapTypes = new List<GCustomMapType>();
            reset(CustomMapTypesViewstateKey);
        }
        /// <summary>
        /// Resets the InfoWindows
        /// </summary>
        public void resetInfoWindows()
        {
            gInfoWindows = new List<GInfoWindow>();
            reset(InfoWindowsViewstateKey);
        }
        public void resetInfoWindowTabs()
        {
            // Info-window tabs are cleared to null, while plain info windows become an empty list.
            gInfoWindowTabs = null;
            reset(InfoWindowsTabsViewstateKey);
        }
        
        public void resetShowMapBlowUps()
        {
            gShowMapBlowUps = new List<GShowMapBlowUp>();
            reset(ShowMapBlowUpsViewstateKey);
        }
        /// <summary>
        /// Resets the Markers
        /// </summary>
        public void resetMarkers()
        {
            gMarkers = new List<GMarker>();
            reset(MarkersViewstateKey);
        }

        /// <summary>
        /// Resets the Listeners
        /// </summary>
        public void resetListeners()
        {
            listeners = new List<GListener>();
            reset(ListenersViewstateKey);
        }
        /// <summary>
        /// Resets the controls
        /// </summary>
        public void resetControls()
        {
            // Controls are kept in a dictionary keyed by string, so the reset leaves it empty.
            GControls = new Dictionary<string, GControl>();
            reset(ControlsViewstateKey);
        }
        /// <summary>
        /// resets the actual center
        /// </summary>
        public void resetCenter()
        {
            // The center becomes a default-constructed GLatLng rather than null.
            GCenter = new GLatLng();
            reset(CenterViewstateKey);
        }

        /// <summary>
        /// Resets the polylines
        /// </summary>
        public void resetPolylines()
        {
            polylines = new List<GPolyline>();
            reset(PolylinesViewstateKey);
        }

        /// <summary>
        /// Resets the polygon
        /// </summary>
        public void resetPolygon()
        {
            polygons = new List<GPolygon>();
            reset(PolygonViewstateKey);
        }
        /// <summary>
        /// Create the javascript to show the GMap when the changeHiddenState JS method is called
        /// </summary>
        /// <returns>THe javascript to show the GMap</returns>
        public string getChangeHiddenStateFunction()
        {
            // The doubled braces are literal braces in the output. The result is "function()
            // {window.setTimeout(function() {" plus the load function name text plus "}, 10);}",
            // which delays the map load by 10 ms after the hidden-state change.
            return string.Format("function() {{window.setTimeout(function() {{{0}}}, 10);}}", getGMapLoadFunctionName());
        }        
        /// <summary>
        /// Returns the GMap-Id markers Javascript function.
        /// </summary>
        /// <returns>JS String</returns>
        public static string getGMapElementById(string GMap_Id, string Element_Id)
        {
            // The ids are placed between single quotes exactly as given. For example, ("map1",
            // "m2") gives the text getGMapElementById('map1', 'm2').
            return string.Format("getGMapElementById('{0}', '{1}')", GMap_Id, Element_Id);
        }
        public string getGMapElementById(string Element_Id)
        {
            // This overload fills in the map id from this control's GMap_Id.
            return getGMapElementById(GMap_Id, Element_Id);
        }
        #endregion

        #region Overriden

        /// <summary>
        /// Simulates the {@Link: Render} method output.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // GenerateJavascriptCore returns the main script and fills this builder by reference
            // with extra script. That extra script is appended after the main script.
            StringBuilder sbOldScriptMethod = new StringBuilder();

            string retorno = GenerateJavascriptCore(ref sbOldScriptMethod);
            retorno += sbOldScriptMethod;

            return retorno;
        }

        internal void addJSWebResource(string key)
        {
            // The check keeps each key from being included twice on the page. A key "abc" maps to
            // the embedded resource "Subgurim.Controles.Scripts.abc.js", which is resolved against
            // the assembly of the control's runtime type.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered(key))
                Page.ClientScript.RegisterClientScriptInclude(key, Page.ClientScript.GetWebResourceUrl(GetType(), "Subgurim.Controles.Scripts." + key + ".js"));
        }

        #endregion
    }

    #endregion
}

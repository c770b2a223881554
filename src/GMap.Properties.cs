/*
 * Holds the map control's settings and content between requests. Nearly every property reads and
 * writes the page's ViewState under a fixed key, so settings and added elements survive postbacks.
 * contextInsideJS is the exception: it lives in a per-request Items collection. Store is a plain
 * field whose contents go back and forth only through a hidden form field. Collection getters
 * return a fresh empty collection when nothing is stored, without saving it, so a caller must
 * assign the collection back through the setter for changes to last. Boolean switches add GMap_Id
 * to their key and fall back to a fixed default when unset; the script-building code reads all of
 * these when it renders the map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using GMaps.Classes.Helpers;
using System.Web.UI.WebControls;
using Subgurim.Helpers;
using Subgurim.Web;
using System.ComponentModel;
using Subgurim.Controls.GoogleMaps;

namespace Subgurim.Controles
{
    public partial class GMap
    {
        #region constants

        /// <summary>
        /// Form field names for the asynchronous server-event request: the client script built in
        /// CreateAJAXAux posts the map container id under serverIdKey and the packed event
        /// arguments under serverArgumentsKey.
        /// </summary>
        internal const string serverArgumentsKey = "subgurim_Args";
        internal const string serverIdKey = "subgurim_Id";

        /// <summary>
        /// ViewState keys for the stored members below; each must stay distinct within the control,
        /// since two members sharing a key would overwrite each other's value.
        /// </summary>
        protected const string ControlsViewstateKey = "ControlsViewstateKey";
        protected const string CustomCursorViewstateKey = "CustomCursorViewstateKey";
        protected const string CustomInsideJSViewstateKey = "CustomInsideJSViewstateKey";
        protected const string CustomJSViewstateKey = "CustomJSViewstateKey";
        protected const string CustomOverlaysViewstateKey = "CustomOverlaysViewstateKey";
        protected const string DirectionViewstateKey = "DirectionViewstateKey";
        protected const string EnableServerEventsViewstateKey = "EnableServerEventsViewstateKey";
        protected const string ServerEventsTypeViewstateKey = "ServerEventsTypeViewstateKey";
        protected const string AjaxUpdateProgressMessageViewstateKey = "EnableAjaxUpdateProgressMessage";
        protected const string GeoCoderViewstateKey = "GeoCoderViewstateKey";
        protected const string GGeoXMLsViewstateKey = "GGeoXMLsViewstateKey";
        protected const string GroundOverlayViewstateKey = "GroundOverlayViewstateKey";
        protected const string GScreenOverlayViewstateKey = "GScreenOverlayViewstateKey";
        protected const string InfoWindowsViewstateKey = "InfoWindowsViewstateKey";
        protected const string InfoWindowsTabsViewstateKey = "InfoWindowsTabsViewstateKey";
        protected const string ListenersViewstateKey = "ListenersViewstateKey";
        protected const string MapTypeViewstateKey = "MapTypeViewstateKey";
        protected const string MarkerManagerViewstateKey = "MarkerManagerViewstateKey";
        protected const string MarkersViewstateKey = "MarkersViewstateKey";
        protected const string MovementsViewstateKey = "MovementsViewstateKey";
        protected const string MapTypesViewstateKey = "MapTypesViewstateKey";
        protected const string CustomMapTypesViewstateKey = "CustomMapTypesViewstateKey";
        protected const string OverViewMapViewstateKey = "OverViewMapViewstateKey";
        protected const string HierarchicalMapTypeControlViewstateKey = "HierarchicalMapTypeControlViewstateKey";
        protected const string PolygonViewstateKey = "PolygonViewstateKey";
        protected const string PolylinesViewstateKey = "PolylinesViewstateKey";
        protected const string ShowMapBlowUpsViewstateKey = "ShowMapBlowUpsViewstateKey";
        protected const string TravelsViewstateKey = "TravelsViewstateKey";
        protected const string GGoogleBarOptionsViewstateKey = "GGoogleBarOptionsViewstateKey";
        protected const string AdsManagerViewstateKey = "AdsManagerViewstateKey";
        protected const string GTileLayerOverlayViewstateKey = "GTileLayerOverlayViewstateKey";
        protected const string GLayerViewstateKey = "GLayerViewstateKey";

        #endregion

        #region Fields

        private bool ajax;
        /// <summary>
        /// In-memory copy of the last value set, held only by this control instance;
        /// enableServerEvents reports true when either this or the ViewState copy is true.
        /// </summary>
        protected bool _enableServerEvents;
        /// <summary>
        /// In-memory copy of the message; when non-empty it takes precedence over the ViewState
        /// copy.
        /// </summary>
        private string _ajaxUpdateProgressMessage;

        #endregion

        #region Enums

        /// <summary>
        /// Chooses how client events reach the server: GMapsAjax posts them with an XMLHttpRequest
        /// to the current page, AspNetPostBack calls __doPostBack with the map's UniqueID so they
        /// arrive in RaisePostBackEvent.
        /// </summary>
        public enum ServerEventsTypeEnum
        {
            GMapsAjax,
            AspNetPostBack
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Controls to place on the map, keyed by string; CreateControls renders each value but
        /// skips the overview map control when gOverViewMap is set.
        /// </summary>
        protected Dictionary<string, GControl> GControls
        {
            get
            {
                if (ViewState[ControlsViewstateKey] != null)
                {
                    return (Dictionary<string, GControl>)ViewState[ControlsViewstateKey];
                }

                // The new dictionary is not stored, so adding to it changes nothing unless it is
                // assigned back through the setter; the same holds for every collection getter
                // below.
                return new Dictionary<string, GControl>();
            }
            set { ViewState[ControlsViewstateKey] = value; }
        }

        /// <summary>
        /// Rendered by CreateGGeoXML near the end of the load function, after every other element
        /// and just before the listeners on non-map sources.
        /// </summary>
        protected List<GGeoXml> gGeoXMLs
        {
            get
            {
                if (ViewState[GGeoXMLsViewstateKey] != null)
                {
                    return (List<GGeoXml>)ViewState[GGeoXMLsViewstateKey];
                }

                return new List<GGeoXml>();
            }

            set { ViewState[GGeoXMLsViewstateKey] = value; }
        }

        /// <summary>
        /// Listeners for the map and for other sources. The rendering code also appends its own
        /// listeners here (overlay tracking, postback persistence, server events) before
        /// CreateListeners writes them out. Those with source GMap_Id are attached before any
        /// element is added.
        /// </summary>
        protected List<GListener> listeners
        {
            get
            {
                if (ViewState[ListenersViewstateKey] != null)
                {
                    return (List<GListener>)ViewState[ListenersViewstateKey];
                }

                return new List<GListener>();
            }

            set { ViewState[ListenersViewstateKey] = value; }
        }

        /// <summary>
        /// Rendered in list order by CreateMarkers, after the controls and before the info windows
        /// that may point at markers.
        /// </summary>
        protected List<GMarker> gMarkers
        {
            get
            {
                if (ViewState[MarkersViewstateKey] != null)
                {
                    return (List<GMarker>)ViewState[MarkersViewstateKey];
                }

                return new List<GMarker>();
            }

            set { ViewState[MarkersViewstateKey] = value; }
        }

        protected List<GGroundOverlay> gGroundOverlays
        {
            get
            {
                if (ViewState[GroundOverlayViewstateKey] != null)
                {
                    return (List<GGroundOverlay>)ViewState[GroundOverlayViewstateKey];
                }

                return new List<GGroundOverlay>();
            }

            set { ViewState[GroundOverlayViewstateKey] = value; }
        }

        protected List<GScreenOverlay> gScreenOverlays
        {
            get
            {
                if (ViewState[GScreenOverlayViewstateKey] != null)
                {
                    return (List<GScreenOverlay>)ViewState[GScreenOverlayViewstateKey];
                }

                return new List<GScreenOverlay>();
            }

            set { ViewState[GScreenOverlayViewstateKey] = value; }
        }

        protected List<GInfoWindow> gInfoWindows
        {
            get
            {
                if (ViewState[InfoWindowsViewstateKey] != null)
                {
                    return (List<GInfoWindow>)ViewState[InfoWindowsViewstateKey];
                }

                return new List<GInfoWindow>();
            }

            set { ViewState[InfoWindowsViewstateKey] = value; }
        }

        protected List<GShowMapBlowUp> gShowMapBlowUps
        {
            get
            {
                if (ViewState[ShowMapBlowUpsViewstateKey] != null)
                {
                    return (List<GShowMapBlowUp>)ViewState[ShowMapBlowUpsViewstateKey];
                }

                return new List<GShowMapBlowUp>();
            }

            set { ViewState[ShowMapBlowUpsViewstateKey] = value; }
        }

        protected List<GInfoWindowTabs> gInfoWindowTabs
        {
            get
            {
                if (ViewState[InfoWindowsTabsViewstateKey] != null)
                {
                    return (List<GInfoWindowTabs>)ViewState[InfoWindowsTabsViewstateKey];
                }

                return new List<GInfoWindowTabs>();
            }

            set { ViewState[InfoWindowsTabsViewstateKey] = value; }
        }

        protected List<GPolyline> polylines
        {
            get
            {
                if (ViewState[PolylinesViewstateKey] != null)
                {
                    return (List<GPolyline>)ViewState[PolylinesViewstateKey];
                }

                return new List<GPolyline>();
            }

            set { ViewState[PolylinesViewstateKey] = value; }
        }

        protected List<GPolygon> polygons
        {
            get
            {
                if (ViewState[PolygonViewstateKey] != null)
                {
                    return (List<GPolygon>)ViewState[PolygonViewstateKey];
                }

                return new List<GPolygon>();
            }

            set { ViewState[PolygonViewstateKey] = value; }
        }

        protected List<GCustomOverlay> customOverlays
        {
            get
            {
                if (ViewState[CustomOverlaysViewstateKey] != null)
                {
                    return (List<GCustomOverlay>)ViewState[CustomOverlaysViewstateKey];
                }

                return new List<GCustomOverlay>();
            }

            set { ViewState[CustomOverlaysViewstateKey] = value; }
        }

        /// <summary>
        /// Timed pans; CreateMovements adds up each entry's deltaMiliseconds, so list order decides
        /// the schedule.
        /// </summary>
        protected List<GMove> movements
        {
            get
            {
                if (ViewState[MovementsViewstateKey] != null)
                {
                    return (List<GMove>)ViewState[MovementsViewstateKey];
                }

                return new List<GMove>();
            }

            set { ViewState[MovementsViewstateKey] = value; }
        }

        /// <summary>
        /// Rendered in list order by CreateTravels, which passes one running delay through every
        /// entry.
        /// </summary>
        protected List<GTravel> travels
        {
            get
            {
                if (ViewState[TravelsViewstateKey] != null)
                {
                    return (List<GTravel>)ViewState[TravelsViewstateKey];
                }

                return new List<GTravel>();
            }

            set { ViewState[TravelsViewstateKey] = value; }
        }

        /// <summary>
        /// Script that CreateCustomJS places outside the map load function, wrapped in a
        /// GBrowserIsCompatible check; appending to the builder returned when nothing is stored is
        /// lost unless it is assigned back.
        /// </summary>
        protected StringBuilder customJS
        {
            get
            {
                if (ViewState[CustomJSViewstateKey] != null)
                {
                    return (StringBuilder)ViewState[CustomJSViewstateKey];
                }

                return new StringBuilder();
            }
            set { ViewState[CustomJSViewstateKey] = value; }
        }

        /// <summary>
        /// Script appended at the very end of the map load function, after every element and
        /// listener, so it can use the created map object.
        /// </summary>
        protected StringBuilder customInsideJS
        {
            get
            {
                if (ViewState[CustomInsideJSViewstateKey] != null)
                {
                    return (StringBuilder)ViewState[CustomInsideJSViewstateKey];
                }

                return new StringBuilder();
            }
            set { ViewState[CustomInsideJSViewstateKey] = value; }
        }

        /// <summary>
        /// Kept in the Items collection reached through PageContext.Context, under GMap_Id plus a
        /// suffix, rather than in ViewState. It therefore lasts only for the current request, and
        /// each map on a page has its own entry. GenerateJavascriptCore appends it right after
        /// customInsideJS.
        /// </summary>
        protected StringBuilder contextInsideJS
        {
            get
            {
                if (PageContext.Context.Items[GMap_Id + "contextInsideJS"] != null)
                {
                    return (StringBuilder)PageContext.Context.Items[GMap_Id + "contextInsideJS"];
                }

                return new StringBuilder();
            }
            set { PageContext.Context.Items[GMap_Id + "contextInsideJS"] = value; }
        }

        /// <summary>
        /// Null when none has been set; CreateAdsManager then writes nothing.
        /// </summary>
        protected GAdsManager adsManager
        {
            get
            {
                if (ViewState[AdsManagerViewstateKey] != null)
                {
                    return (GAdsManager)ViewState[AdsManagerViewstateKey];
                }
                return null;
            }
            set { ViewState[AdsManagerViewstateKey] = value; }
        }

        /// <summary>
        /// Derived from geoCoding: true means a GeoCoding object is stored. Setting true stores a
        /// new GeoCoding with its defaults, replacing any configured one, so configure geoCoding
        /// after switching it on. Setting false removes it.
        /// </summary>
        protected bool enableGeoCoding
        {
            get { return geoCoding != null; }
            set
            {
                if (value)
                {
                    geoCoding = new GeoCoding();
                }
                else
                {
                    geoCoding = null;
                }
            }
        }

        /// <summary>
        /// When non-null, CreateDiv emits the search box and its script, BuildJavascriptCore
        /// declares and creates geocoder_ plus GMap_Id, and the shared Enter-key helper is
        /// registered.
        /// </summary>
        protected GeoCoding geoCoding
        {
            get
            {
                if (ViewState[GeoCoderViewstateKey] != null)
                {
                    return (GeoCoding)ViewState[GeoCoderViewstateKey];
                }
                return null;
            }

            set { ViewState[GeoCoderViewstateKey] = value; }
        }

        /// <summary>
        /// Same pattern as enableGeoCoding: setting true replaces any stored GDirection with a new
        /// default one, and setting false removes it.
        /// </summary>
        protected bool enableGDirection
        {
            get
            {
                return gDirection != null;
            }
            set
            {
                if (value)
                {
                    gDirection = new GDirection();
                }
                else
                {
                    gDirection = null;
                }
            }
        }

        /// <summary>
        /// Read by CreateGDirection for element ids, labels and route options; that method is only
        /// reached when this is non-null.
        /// </summary>
        protected GDirection gDirection
        {
            get
            {
                if (ViewState[DirectionViewstateKey] != null)
                {
                    return (GDirection)ViewState[DirectionViewstateKey];
                }
                return null;
            }

            set { ViewState[DirectionViewstateKey] = value; }
        }

        /// <summary>
        /// Null means no cursor options go into the GMap2 options; a cursor whose value is
        /// cursor.none is also left out.
        /// </summary>
        protected GCustomCursor gCustomCursor
        {
            get
            {
                if (ViewState[CustomCursorViewstateKey] != null)
                {
                    return (GCustomCursor)ViewState[CustomCursorViewstateKey];
                }
                return null;
            }
            set { ViewState[CustomCursorViewstateKey] = value; }
        }

        protected GGoogleBarOptions gGoogleBarOptions
        {
            get
            {
                // Read with 'as', so anything under the key that is not a GGoogleBarOptions reads
                // as null and no googleBarOptions option is written.
                return ViewState[GGoogleBarOptionsViewstateKey] as GGoogleBarOptions;
            }

            set
            {
                ViewState[GGoogleBarOptionsViewstateKey] = value;
            }
        }

        /// <summary>
        /// Values are script expressions. For a plain GMap, each becomes an addMapType call in
        /// CreateGMapTypes; for a subclass, they form the mapTypes option array passed to the GMap2
        /// constructor. Keys are not used in rendering.
        /// </summary>
        protected Dictionary<string, string> mapTypes
        {
            get
            {
                if (ViewState[MapTypesViewstateKey] != null)
                {
                    return (Dictionary<string, string>)ViewState[MapTypesViewstateKey];
                }

                return new Dictionary<string, string>();
            }

            set { ViewState[MapTypesViewstateKey] = value; }
        }

        /// <summary>
        /// Keyed by string so a layer can be looked up or replaced; CreateGLayers renders only the
        /// values.
        /// </summary>
        protected Dictionary<string, GLayer> gLayers
        {
            get
            {
                if (ViewState[GLayerViewstateKey] != null)
                {
                    return (Dictionary<string, GLayer>)ViewState[GLayerViewstateKey];
                }

                return new Dictionary<string, GLayer>();
            }
            set { ViewState[GLayerViewstateKey] = value; }
        }

        /// <summary>
        /// Rendered by CreateGMapTypes for GMap and its subclasses alike, after any addMapType
        /// calls.
        /// </summary>
        protected List<GCustomMapType> customMapTypes
        {
            get
            {
                if (ViewState[CustomMapTypesViewstateKey] != null)
                {
                    return (List<GCustomMapType>)ViewState[CustomMapTypesViewstateKey];
                }

                return new List<GCustomMapType>();
            }

            set { ViewState[CustomMapTypesViewstateKey] = value; }
        }

        /// <summary>
        /// Store of the Tile Layer Overlays.
        /// </summary>
        protected List<GTileLayerOverlay> gTileLayerOverlays
        {
            get
            {
                if (ViewState[GTileLayerOverlayViewstateKey] != null)
                {
                    return (List<GTileLayerOverlay>)ViewState[GTileLayerOverlayViewstateKey];
                }

                return new List<GTileLayerOverlay>();
            }

            set { ViewState[GTileLayerOverlayViewstateKey] = value; }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Vuelve a pasarle el markerManager completo...
        /// </summary>
        [Browsable(false)]
        public MarkerManager markerManager
        {
            // Stored whole in ViewState; CreateMarkerManager renders it after the screen overlays
            // when it is non-null.
            get { return ViewState[MarkerManagerViewstateKey] as MarkerManager; }
            set { ViewState[MarkerManagerViewstateKey] = value; }
        }

        [Browsable(false)]
        public GOverViewMap gOverViewMap
        {
            // When set, CreateGOverViewMap renders it and CreateControls drops any
            // GOverviewMapControl entry from GControls, so the overview is produced once.
            get { return ViewState[OverViewMapViewstateKey] as GOverViewMap; }
            set { ViewState[OverViewMapViewstateKey] = value; }
        }

        [Browsable(false)]
        public GHierarchicalMapTypeControl gHierarchicalMapTypeControl
        {
            // Rendered right after the overview map when non-null.
            get { return ViewState[HierarchicalMapTypeControlViewstateKey] as GHierarchicalMapTypeControl; }
            set { ViewState[HierarchicalMapTypeControlViewstateKey] = value; }
        }

        /// <summary>
        /// Enables or disables continuous smooth zooming
        /// </summary>
        [Bindable(true), DefaultValue(true), Category("GoogleMaps.Subgurim.NET")]
        [Description("Enables or disables continuous smooth zooming"), TypeConverter(typeof(bool))]
        public bool enableContinuousZoom
        {
            // The key includes GMap_Id so maps on one page keep separate values; a missing entry
            // reads as true, so continuous zoom is on until explicitly set false.
            get { return ViewState["enableContinuousZoom" + GMap_Id] == null || Convert.ToBoolean(ViewState["enableContinuousZoom" + GMap_Id]); }
            set { ViewState["enableContinuousZoom" + GMap_Id] = value; }
        }
        /// <summary>
        /// Enables or disables the GoogleBar. You can also Add the GoogleBarOptions
        /// </summary>        
        [Bindable(true), Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue(false)]
        [Description("Enables or disables the GoogleBar. You can also Add the GGoogleBarOptions"), TypeConverter(typeof(bool))]
        public bool enableGoogleBar
        {
            // Unlike the zoom switches, a missing entry reads as false here, so the GoogleBar
            // appears only after being set true.
            get { return ViewState["enableGoogleBar" + GMap_Id] != null && Convert.ToBoolean(ViewState["enableGoogleBar" + GMap_Id]); }
            set { ViewState["enableGoogleBar" + GMap_Id] = value; }
        }


        /// <summary>
        /// Enables double click to zoom in and out
        /// </summary>
        [Description("Enables double click to zoom in and out"), Bindable(true), Category("GoogleMaps.Subgurim.NET")]
        [TypeConverter(typeof(bool)), DefaultValue(true)]
        public bool enableDoubleClickZoom
        {
            // Missing entry reads as true; CreateSeveralProperties then emits
            // enableDoubleClickZoom().
            get { return ViewState["enableDoubleClickZoom" + GMap_Id] == null || Convert.ToBoolean(ViewState["enableDoubleClickZoom" + GMap_Id]); }
            set { ViewState["enableDoubleClickZoom" + GMap_Id] = value; }
        }

        /// <summary>
        /// add keyboard bindings to a map
        /// </summary>
        [Category("GoogleMaps.Subgurim.NET"), Description("add keyboard bindings to a map"), Bindable(true)]
        [DefaultValue(false)]
        public bool enableGKeyboardHandler
        {
            get { return ViewState["enableGKeyboardHandler" + GMap_Id] != null && Convert.ToBoolean(ViewState["enableGKeyboardHandler" + GMap_Id]); }
            set { ViewState["enableGKeyboardHandler" + GMap_Id] = value; }
        }


        /// <summary>
        /// Enables the dragging of the map (enabled by default)
        /// </summary>
        [Description("Enables the dragging of the map (enabled by default)"), DefaultValue(true), Bindable(true), Category("GoogleMaps.Subgurim.NET")]
        public bool enableDragging
        {
            // Missing entry reads as true; CreateSeveralProperties writes disableDragging() only
            // when this is false.
            get { return ViewState["enableDragging" + GMap_Id] == null || Convert.ToBoolean(ViewState["enableDragging" + GMap_Id]); }
            set { ViewState["enableDragging" + GMap_Id] = value; }
        }

        /// <summary>
        /// Enables Hook Mouse Wheel To Zoom
        /// </summary>
        [Description("Enables Hook Mouse Wheel To Zoom (enabled by default)"), DefaultValue(false), Bindable(true)]
        [Category("GoogleMaps.Subgurim.NET")]
        public bool enableHookMouseWheelToZoom
        {
            // Stored under the key hookMouseWheelToZoom, which enableScrollWheelZoom also reaches
            // through this property; true makes CreateSeveralProperties emit
            // enableScrollWheelZoom().
            get { return ViewState["hookMouseWheelToZoom" + GMap_Id] != null && Convert.ToBoolean(ViewState["hookMouseWheelToZoom" + GMap_Id]); }
            set { ViewState["hookMouseWheelToZoom" + GMap_Id] = value; }
        }
        /// <summary>
        /// Use enableHookMouseWheelToZoom instead
        /// </summary>
        [Browsable(false), Obsolete("Use enableHookMouseWheelToZoom instead"), Bindable(false), DefaultValue(false)]
        public bool enableScrollWheelZoom
        {
            get { return enableHookMouseWheelToZoom; }
            set { enableHookMouseWheelToZoom = value; }
        }

        /// <summary>
        /// Enable de GTrafficOverLay
        /// </summary>        
        [Bindable(false)]
        [Description("Enable de GTrafficOverLay")]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue(false)]
        public bool enableGTrafficOverlay
        {
            // When true, CreateSeveralProperties adds a GTrafficOverlay to the map.
            get { return ViewState["enableGTrafficOverlay" + GMap_Id] != null && Convert.ToBoolean(ViewState["enableGTrafficOverlay" + GMap_Id]); }
            set { ViewState["enableGTrafficOverlay" + GMap_Id] = value; }
        }

        /// <summary>
        /// Enables Store feature. Set it true only if you're going to use the Store Dictionary. (default: false)
        /// </summary>
        [Category("GoogleMaps.Subgurim.NET"), Bindable(true)]
        [Description("Enables Store feature. Set it true only if you're going to use the Store Dictionary. (default: false)")]
        [DefaultValue(false)]
        public bool enableStore
        {
            // Turns on the Store round trip. This brings the common Store script, a hidden field
            // named GMap_Id plus _Store holding Store.GetString(), and a client Store object bound
            // to that field. It also appends the store string to server event arguments.
            get { return ViewState["enableStore" + GMap_Id] != null && Convert.ToBoolean(ViewState["enableStore" + GMap_Id]); }
            set
            {
                ViewState["enableStore" + GMap_Id] = value;
            }
        }

        /// <summary>
        /// Enables the Postback persistence. Set to false if your page do not postback. (default: true)
        /// </summary>
        [Bindable(true), Description("Enables the Postback persistence. Set to false if your page do not postback. (default: true)")]
        [Category("GoogleMaps.Subgurim.NET"), DefaultValue(false)]
        public bool enablePostBackPersistence
        {
            // A missing entry reads as true. Unless set false, the hidden fields for move, map
            // type and zoom are emitted, and the listeners that fill them are added. Both depend
            // on this one value, which keeps fields and writers in step.
            get { return ViewState["enablePostBackPersistence" + GMap_Id] == null || Convert.ToBoolean(ViewState["enablePostBackPersistence" + GMap_Id]); }
            set { ViewState["enablePostBackPersistence" + GMap_Id] = value; }
        }

        /// <summary>
        /// Enables GetGMapElementById feature. Set it to false if you are not going to use the getGMapElementById method.
        /// </summary>
        [Bindable(true)]
        [Description("Enables GetGMapElementById feature. Set it to false if you are not going to use the getGMapElementById method. (default: false)")]
        [Category("GoogleMaps.Subgurim.NET"), DefaultValue(false)]
        public bool enableGetGMapElementById
        {
            // A missing entry reads as true. When on, the page gets getGMapElementById and
            // removeGMapElementById, plus three listeners that keep each map's overlay array
            // current.
            get { return ViewState["enableGetGMapElementById" + GMap_Id] == null || Convert.ToBoolean(ViewState["enableGetGMapElementById" + GMap_Id]); }
            set { ViewState["enableGetGMapElementById" + GMap_Id] = value; }
        }


        /// <summary>
        /// Select one of the many map types
        /// </summary>
        [Bindable(true), Description("Select one of the many map types"), TypeConverter(typeof(GMapType.GTypes)), DefaultValue(typeof(GMapType.GTypes), "Normal")]
        [Category("GoogleMaps.Subgurim.NET")]
        public GMapType.GTypes mapType
        {
            // Defaults to Normal when nothing is stored.
            get { return (ViewState[MapTypeViewstateKey] != null) ? (GMapType.GTypes)ViewState[MapTypeViewstateKey] : GMapType.GTypes.Normal; }
            set
            {
                // Choosing Physical also passes the type to Add before storing it; other types are
                // only stored. GetPostBack sets the type through this setter too, so a posted
                // physical type takes the same path.
                if (value == GMapType.GTypes.Physical)
                {
                    Add(value);
                }

                ViewState[MapTypeViewstateKey] = value;
            }
        }
        /// <summary>
        /// Enables the Server Events
        /// </summary>
        [Description("Enables the Server Events"), Bindable(true), Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue(false)]
        public bool enableServerEvents
        {
            get
            {
                // True when either the instance field or the ViewState copy is true. The setter
                // writes both, so setting false clears both.
                if (_enableServerEvents)
                    return true;

                return ViewState[EnableServerEventsViewstateKey] != null && (bool)ViewState[EnableServerEventsViewstateKey];
            }
            set
            {
                _enableServerEvents = value;
                ViewState[EnableServerEventsViewstateKey] = value;
            }
        }
        /// <summary>
        /// Select Server Events Type
        /// </summary>
        [Bindable(true), Description("Select Server Events Type")]
        [TypeConverter(typeof(ServerEventsTypeEnum))]
        [DefaultValue(typeof(ServerEventsTypeEnum), "GMapsAjax"),
        Category("GoogleMaps.Subgurim.NET")]
        public ServerEventsTypeEnum serverEventsType
        {
            // Defaults to GMapsAjax. Only the click listener built in CreateAJAX passes this
            // choice to the client; the other server events go by XMLHttpRequest regardless.
            get { return (ViewState[ServerEventsTypeViewstateKey] != null) ? (ServerEventsTypeEnum)ViewState[ServerEventsTypeViewstateKey] : ServerEventsTypeEnum.GMapsAjax; }
            set { ViewState[ServerEventsTypeViewstateKey] = value; }
        }

        private bool isAspNetPostBackServerEventsType
        {
            // Written into the click listener script as the lowercase literal true or false.
            get { return serverEventsType == ServerEventsTypeEnum.AspNetPostBack; }
        }

        private bool hasUpdateProgressMessage
        {
            // Decides whether CreateCommonJavascript registers the update-progress control script.
            get { return !string.IsNullOrEmpty(ajaxUpdateProgressMessage); }
        }


        /// <summary>
        /// Ajax UpdateProgress Message
        /// </summary>
        [Bindable(true), DefaultValue(""), Category("GoogleMaps.Subgurim.NET")]
        [TypeConverter(typeof(string))]
        [Description("Ajax UpdateProgress Message")]
        public string ajaxUpdateProgressMessage
        {
            get
            {
                // The in-memory value wins when non-empty; otherwise the ViewState copy is used,
                // and an empty string comes back when neither is set.
                if (!string.IsNullOrEmpty(_ajaxUpdateProgressMessage))
                    return _ajaxUpdateProgressMessage;
                else  if (ViewState[AjaxUpdateProgressMessageViewstateKey] != null) 
                    return ViewState[AjaxUpdateProgressMessageViewstateKey] as string;

                return string.Empty;
            }
            set
            {
                _ajaxUpdateProgressMessage = value;
                ViewState[AjaxUpdateProgressMessageViewstateKey] = value;
            }
        }

        /// <summary>
        /// the main Store
        /// </summary>
        [Bindable(false), Browsable(false)]
        public Store Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// A plain field created with the control, not held in ViewState. Its contents reach the
        /// next request only through the hidden field written by CreateHiddenControls, which
        /// LoadPostData reads back when enableStore is on.
        /// </summary>
        private Store store = new Store();

        #endregion


    }
}

/*
 * Raises the map's server-side events and turns bound data into map overlays. Each event's add and
 * remove accessors keep handlers in the control's Events list under a key: the event name text for
 * most events, and a private static object for the marker, polygon and polyline clicks and for
 * ServerEvent. The matching On* method reads that handler, calls it with e.who as sender, and
 * appends a script that copies the server store back into the client's hidden field. The
 * data-source half follows the DataBoundControl cycle: PerformSelect asks the data source view for
 * rows, the callback passes them to PerformDataBinding, and that method reads field names from
 * view state to build markers, info windows, a polygon or a polyline, with CreateIcon filling in
 * marker icons.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using Subgurim.Web;
using System.Text;

#endregion

namespace Subgurim.Controles
{
    public partial class GMap
    {

        #region Delegates

        /// <summary>
        /// Every handler type returns a string, which is script text sent back to the browser ahead
        /// of the store script; the sender passed in is the item id text from e.who, not the map.
        /// </summary>
        public delegate string GMap_Handler_ServerEvent(object s, GAjaxServerEventOtherArgs e);
        public delegate string GMap_Handler_ServerEvent_Click(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_DragEnd(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_DragStart(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_MapTypeChanged(object s, GAjaxServerEventMapArgs e);
        public delegate string GMap_Handler_ServerEvent_MarkerClick(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_MoveEnd(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_MoveStart(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_PolygonClick(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_PolylineClick(object s, GAjaxServerEventArgs e);
        public delegate string GMap_Handler_ServerEvent_ZoomEnd(object s, GAjaxServerEventZoomArgs e);

        #endregion

        #region Client Side

        /// <summary>
        /// Map Triggered when Clicking on the map
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_Click Click
        {
            // The key is the event's name text, and OnClick reads the handler back under that same
            // key.
            add { Events.AddHandler(GListener.Event.click.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.click.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnClick Event
        /// </summary>
        /// <param name="e">ClickEventArgs</param>
        protected string OnClick(GAjaxServerEventArgs e)
        {
            // Events holds one combined delegate per key, so every subscriber runs, and the
            // returned string is the last subscriber's.
            GMap_Handler_ServerEvent_Click onClickHandler = (GMap_Handler_ServerEvent_Click)Events[GListener.Event.click.ToString()];
            // With no subscriber the reply is empty and the store script is not sent either.
            if(onClickHandler !=null)
                return ManageServerEventReturn(onClickHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when the movement on the map has STARTED
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_MoveStart MoveStart
        {
            add { Events.AddHandler(GListener.Event.movestart.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.movestart.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnMoveStart Event
        /// </summary>
        /// <param name="e">MoveStartEventArgs</param>
        protected string OnMoveStart(GAjaxServerEventArgs e)
        {
            // Reached from manageEvents for movestart, with the arguments built from the common
            // arguments alone.
            GMap_Handler_ServerEvent_MoveStart onMoveStartHandler = (GMap_Handler_ServerEvent_MoveStart)Events[GListener.Event.movestart.ToString()];
            if (onMoveStartHandler != null)
                return ManageServerEventReturn(onMoveStartHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when the movement on the map has STOPPED
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_MoveEnd MoveEnd
        {
            add { Events.AddHandler(GListener.Event.moveend.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.moveend.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnMoveEnd Event
        /// </summary>
        /// <param name="e">MoveEndEventArgs</param>
        protected string OnMoveEnd(GAjaxServerEventArgs e)
        {
            GMap_Handler_ServerEvent_MoveEnd onMoveEndHandler = (GMap_Handler_ServerEvent_MoveEnd)Events[GListener.Event.moveend.ToString()];

            if (onMoveEndHandler != null)
                return ManageServerEventReturn(onMoveEndHandler(e.who, e), e);

            return string.Empty;
        }

        /// <summary>
        /// Triggered when a zoom has been applied
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_ZoomEnd ZoomEnd
        {
            add { Events.AddHandler(GListener.Event.zoomend.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.zoomend.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnZoomEnd Event
        /// </summary>
        /// <param name="e">OnZoomEndEventArgs</param>
        protected string OnZoomEnd(GAjaxServerEventZoomArgs e)
        {
            // Reached from manageEvents only for zoomend, whose two extra arguments go into
            // GAjaxServerEventZoomArgs.
            GMap_Handler_ServerEvent_ZoomEnd onZoomEndHandler = (GMap_Handler_ServerEvent_ZoomEnd)Events[GListener.Event.zoomend.ToString()];
                
            if (onZoomEndHandler != null)
                return ManageServerEventReturn(onZoomEndHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when the maptype has been changed
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_MapTypeChanged MapTypeChanged
        {
            add { Events.AddHandler(GListener.Event.maptypechanged.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.maptypechanged.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnMapChanged Event
        /// </summary>
        /// <param name="e">MapTypeChangedEventArgs</param>
        protected string OnMapTypeChanged(GAjaxServerEventMapArgs e)
        {
            // Reached for maptypechanged, with the first extra argument passed into
            // GAjaxServerEventMapArgs.
            GMap_Handler_ServerEvent_MapTypeChanged onMapTypeChangedHandler = (GMap_Handler_ServerEvent_MapTypeChanged)Events[GListener.Event.maptypechanged.ToString()];
            
            if (onMapTypeChangedHandler != null)
                return ManageServerEventReturn(onMapTypeChangedHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when a dragging has started on the map
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_DragStart DragStart
        {
            add { Events.AddHandler(GListener.Event.dragstart.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.dragstart.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnDragStart Event
        /// </summary>
        /// <param name="e">DragStartEventArgs</param>
        protected string OnDragStart(GAjaxServerEventArgs e)
        {
            GMap_Handler_ServerEvent_DragStart onDragStartHandler = (GMap_Handler_ServerEvent_DragStart)Events[GListener.Event.dragstart.ToString()];
            
            if (onDragStartHandler != null)
                return ManageServerEventReturn(onDragStartHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when a dragging has ended on the map
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_DragEnd DragEnd
        {
            add { Events.AddHandler(GListener.Event.dragend.ToString(), value); }
            remove { Events.RemoveHandler(GListener.Event.dragend.ToString(), value); }
        }

        /// <summary>
        /// Handler for Client Side OnDragEnd Event
        /// </summary>
        /// <param name="e">DragEndEventArgs</param>
        protected string OnDragEnd(GAjaxServerEventArgs e)
        {
            GMap_Handler_ServerEvent_DragEnd onDragEndHandler = (GMap_Handler_ServerEvent_DragEnd)Events[GListener.Event.dragend.ToString()];
            
            if (onDragEndHandler != null)
                return ManageServerEventReturn(onDragEndHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when a marker is clicked
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_MarkerClick MarkerClick
        {
            // Uses the static event_MarkerClick object as the key rather than a name string;
            // OnMarkerClick must read with that same object.
            add { Events.AddHandler(event_MarkerClick, value); }
            remove { Events.RemoveHandler(event_MarkerClick, value); }
        }
        // If you have more than 1 event, you should store each one in a different location for speed.
        private static readonly object event_MarkerClick = new object();

        /// <summary>
        /// Handler for Client Side OnMarkerClick Event
        /// </summary>
        /// <param name="e">MarkerClickEventArgs</param>
        protected string OnMarkerClick(GAjaxServerEventArgs e)
        {
            // Raised by manageEvents for a two-argument click whose e.who starts with "marker_".
            GMap_Handler_ServerEvent_MarkerClick onMarkerClickHandler = (GMap_Handler_ServerEvent_MarkerClick)Events[event_MarkerClick];
            if (onMarkerClickHandler != null)
                return ManageServerEventReturn(onMarkerClickHandler(e.who, e), e);

            return string.Empty;
        }

        /// <summary>
        /// Triggered when a polygon has been clicked
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_PolygonClick PolygonClick
        {
            add { Events.AddHandler(event_PolygonClick, value); }
            remove { Events.RemoveHandler(event_PolygonClick, value); }
        }
        // If you have more than 1 event, you should store each one in a different location for speed.
        private static readonly object event_PolygonClick = new object();

        /// <summary>
        /// Handler for Client Side OnPolygonClick Event
        /// </summary>
        /// <param name="e">PolygonClickEventArgs</param>
        protected string OnPolygonClick(GAjaxServerEventArgs e)
        {
            // Raised by manageEvents for a two-argument click whose e.who starts with "polygonID".
            GMap_Handler_ServerEvent_PolygonClick onPolygonClickHandler = (GMap_Handler_ServerEvent_PolygonClick)Events[event_PolygonClick];
            
            if (onPolygonClickHandler != null)
                return ManageServerEventReturn(onPolygonClickHandler(e.who, e), e);
            return string.Empty;
        }

        /// <summary>
        /// Triggered when a polyline has been clicked
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent_PolylineClick PolylineClick
        {
            add { Events.AddHandler(event_PolylineClick, value); }
            remove { Events.RemoveHandler(event_PolylineClick, value); }
        }
        // If you have more than 1 event, you should store each one in a different location for speed.
        private static readonly object event_PolylineClick = new object();

        /// <summary>
        /// Handler for Client Side OnPolylineClick Event
        /// </summary>
        /// <param name="e">PolylineClickEventArgs</param>
        protected string OnPolylineClick(GAjaxServerEventArgs e)
        {
            // Raised by manageEvents for a two-argument click whose e.who starts with
            // "polylineID".
            GMap_Handler_ServerEvent_PolylineClick onPolylineClickHandler = (GMap_Handler_ServerEvent_PolylineClick)Events[event_PolylineClick];

            if (onPolylineClickHandler != null)
                return ManageServerEventReturn(onPolylineClickHandler(e.who, e), e);

            return string.Empty;
        }

        /// <summary>
        /// Triggered when an undefined ServerEvent is sent from Javascript
        /// </summary>
        [Category("GoogleMaps.subgurim.NET Events")]
        public event GMap_Handler_ServerEvent ServerEvent
        {
            add { Events.AddHandler(event_ServerEvent, value); }
            remove { Events.RemoveHandler(event_ServerEvent, value); }
        }
        // If you have more than 1 event, you should store each one in a different location for speed.
        private static readonly object event_ServerEvent = new object();

        /// <summary>
        /// Handler for Client Side OnServerEvent Event
        /// </summary>
        /// <param name="e">ServerEventArgs</param>
        protected string OnServerEvent(GAjaxServerEventOtherArgs e)
        {
            // Receives every extra argument of a serverEvent call, held in
            // GAjaxServerEventOtherArgs.
            GMap_Handler_ServerEvent onServerEventHandler = (GMap_Handler_ServerEvent)Events[event_ServerEvent];
                
            if (onServerEventHandler != null)
                return ManageServerEventReturn( onServerEventHandler(e.who, e), e );

            return string.Empty;
        }

        private string ManageServerEventReturn(string serverEventReturn, GAjaxServerEventArgs e)
        {
            // Joins the handler's script and the store script with a semicolon, e.g. a handler
            // returning "alert(1)" gives "alert(1);" followed by the store script; a null return
            // just leaves the part before the semicolon empty.
            return string.Format("{0};{1}", serverEventReturn, SetHiddenFieldStoreValue(e));
        }

        private string SetHiddenFieldStoreValue(GAjaxServerEventArgs e)
        {
            // Builds a script that runs only when this map's client options enable the store. It
            // sets the hidden field named by HiddenFieldStoreId to the server store's text and
            // reloads the client store from it, so changes the handler made to the store reach the
            // browser.
            return GMapHelper.Minimize(string.Format(@"
                    if (GMapsProperties_{0}['enableStore'])
                    {{
                        var myStore = new Store('{1}');
                        myStore.hidden.value = '{2}'; 
                        myStore.FillFromHidden();
                    }}
                ", GMap_Id, HiddenFieldStoreId, e.store.GetString()), false);
        }

        #endregion

        #region DataSource
        /// <summary>
        /// Sets the Latitude field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("lat"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the Latitude field name for DataSource management")]
        public string DataLatField
        {
            // Falls back to "lat" when nothing is stored; lat and lng are the only data fields
            // with a non-empty fallback, so coordinates are read by default while the icon and
            // info window fields stay off until set.
            get { return GetDataSourceViewStateValue("DataLatField", "lat"); }
            set { SetDataSourceViewStateValue("DataLatField", value); }
        }

        /// <summary>
        /// Sets the Longitude field name  for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("lng"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the Longitude field name  for DataSource management")]
        public string DataLngField
        {
            get { return GetDataSourceViewStateValue("DataLngField", "lng"); }
            set { SetDataSourceViewStateValue("DataLngField", value); }
        }

        /// <summary>
        /// Sets the InfoWindowText field name for DataSource management 
        /// </summary>       
        [Browsable(true), DefaultValue("gInfoWindowText"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the InfoWindowText field name for DataSource management")]
        public string DataGInfoWindowTextField
        {
            // The getter's fallback is empty, and an empty value turns off info windows in
            // PerformDataBinding.
            get { return GetDataSourceViewStateValue("DataGInfoWindowTextField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGInfoWindowTextField", value); }
        }

        /// <summary>
        /// Sets the GIcon image path field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("gIconImage"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the GIcon image path field name for DataSource management")]
        public string DataGIconImageField
        {
            // An empty value makes CreateIcon return false before any other icon field is read.
            get { return GetDataSourceViewStateValue("DataGIconImageField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGIconImageField", value); }
        }

        /// <summary>
        /// Sets the GIcon shadow path field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("gIconShadowField"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the GIcon shadow path field name for DataSource management")]
        public string DataGIconShadowField
        {
            get { return GetDataSourceViewStateValue("DataGIconShadowField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGIconShadowField", value); }
        }

        /// <summary>
        /// Sets the GIcon anchor field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("gIconAnchorField"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the GIcon anchor field name for DataSource management")]
        public string DataGIconAnchorField
        {
            // The field's value must read as two integers "x,y"; see CreateIcon for the parsing.
            get { return GetDataSourceViewStateValue("DataGIconAnchorField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGIconAnchorField", value); }
        }

        /// <summary>
        /// Sets the GIcon size field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("gIconSizeField"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the GIcon size field name for DataSource management")]
        public string DataGIconSizeField
        {
            // The field's value must read as "width,height"; see CreateIcon for the parsing.
            get { return GetDataSourceViewStateValue("DataGIconSizeField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGIconSizeField", value); }
        }

        /// <summary>
        /// Sets the GIcon Shadow size field name for DataSource management 
        /// </summary>
        [Browsable(true),DefaultValue("gIconSizeField"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the GIcon Shadow size field name for DataSource management")]
        public string DataGIconShadowSizeField
        {
            get { return GetDataSourceViewStateValue("DataGIconShadowSizeField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGIconShadowSizeField", value); }
        }

        /// <summary>
        /// Sets the InfowindowAnchor field name for DataSource management 
        /// </summary>
        [Browsable(true), DefaultValue("gIconSizeField"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Sets the InfowindowAnchor field name for DataSource management")]
        public string DataGInfoWindowAnchorField
        {
            get { return GetDataSourceViewStateValue("DataGInfoWindowAnchorField", string.Empty); }
            set { SetDataSourceViewStateValue("DataGInfoWindowAnchorField", value); }
        }

        /// <summary>
        /// Chooses what PerformDataBinding builds from the rows: markers only, one shape only, or
        /// one shape plus a marker for each row.
        /// </summary>
        public enum DataSourceTypeEnum
        {
            Markers,
            Polygons,
            Polylines,
            PolygonsAndMarkers,
            PolylinesAndMarkers
        }
        /// <summary>
        /// Set the DataSourceType: Markers, Polygons, Polylines 
        /// </summary>
        [Browsable(true),
        TypeConverter(typeof(DataSourceTypeEnum)),
        DefaultValue(typeof(DataSourceTypeEnum), "Markers"),
        Category("GoogleMaps.Subgurim.NET DataSource"),
        Description("Set the DataSourceType: Markers, Polygons, Polylines ")]
        public DataSourceTypeEnum DataSourceType
        {
            get
            {
                object o = ViewState["DataSourceType"];
                // Unset view state means Markers.
                return (o != null) ? (DataSourceTypeEnum)o : DataSourceTypeEnum.Markers;
            }
            set { ViewState["DataSourceType"] = value; }
        }

        [Browsable(false)]
        public GPolygon DataSourceGPolygonBase
        {
            // Optional template for the bound polygon. When set, this stored instance itself gets
            // the bound points and is added to the map; otherwise a new GPolygon is used.
            get { return ViewState["DataSourceGPolygonBase"] as GPolygon; }
            set { ViewState["DataSourceGPolygonBase"] = value; }
        }

        [Browsable(false)]
        public GPolyline DataSourceGPolylineBase
        {
            // Optional template for the bound polyline, used the same way as
            // DataSourceGPolygonBase.
            get { return ViewState["DataSourceGPolylineBase"] as GPolyline; }
            set { ViewState["DataSourceGPolylineBase"] = value; }
        }

        private string GetDataSourceViewStateValue(string key, string defaultvalue)
        {
            object o = ViewState[key];
            // The cast to string assumes only SetDataSourceViewStateValue wrote this key.
            return (o != null) ? (string)o : defaultvalue;
        }

        private void SetDataSourceViewStateValue(string key, string defaultvalue)
        {
            ViewState[key] = defaultvalue;

            // After the control is initialized, OnDataPropertyChanged marks it as needing to bind
            // again, so a changed field name takes effect on the next binding.
            if (Initialized)
                OnDataPropertyChanged();
        }

        /// <summary>
        /// This method is called automatically. Implements the ASP.NET framework.
        /// </summary>
        protected override void PerformSelect()
        {
            // Nothing is selected at design time.
            if (DesignMode)
            {
                return;
            }

            // When bound through DataSourceID, the DataBinding event is raised in the callback
            // instead, so it fires once in either case.
            if (!IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }

            // The view hands the rows to OnDataSourceViewSelectCallback, which builds the
            // overlays; the lines below then mark binding as done and raise DataBound.
            GetData().Select(CreateDataSourceSelectArguments(),
                OnDataSourceViewSelectCallback);
            RequiresDataBinding = false;
            MarkAsDataBound();
            OnDataBound(EventArgs.Empty);
        }

        private void OnDataSourceViewSelectCallback(IEnumerable retrievedData)
        {
            if (IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }
            PerformDataBinding(retrievedData);
        }

        /// <summary>
        /// This method is called automatically. Implements the ASP.NET framework.
        /// </summary>
        protected override void PerformDataBinding(IEnumerable retrievedData)
        {
            base.PerformDataBinding(retrievedData);

            // A null result adds nothing.
            if (retrievedData != null)
            {
                // Collects the points in row order for the single polygon or polyline built after
                // the loop.
                List<GLatLng> puntos = new List<GLatLng>();

                foreach (object p in retrievedData)
                {
                    // A row is skipped entirely when either coordinate field name is empty.
                    if (!string.IsNullOrEmpty(DataLatField) &&
                        !string.IsNullOrEmpty(DataLngField))
                    {
                        // Converted with the US culture, so text like "40.4" parses with a dot; a
                        // null value becomes 0, non-numeric text throws FormatException, and
                        // DBNull throws InvalidCastException.
                        double lat = Convert.ToDouble(DataBinder.GetPropertyValue(p, DataLatField), GMapHelper.UsCulture);
                        double lng = Convert.ToDouble(DataBinder.GetPropertyValue(p, DataLngField), GMapHelper.UsCulture);
                        GLatLng punto = new GLatLng(lat, lng);

                        // Polygons and Polylines only collect the point and skip the marker; the
                        // two AndMarkers values collect it and go on to the marker code; Markers
                        // builds only the marker.
                        switch (this.DataSourceType)
                        {
                            case  DataSourceTypeEnum.Polygons:
                            case DataSourceTypeEnum.Polylines:
                                puntos.Add(punto);
                                continue;

                            case DataSourceTypeEnum.PolygonsAndMarkers:
                            case DataSourceTypeEnum.PolylinesAndMarkers:
                                puntos.Add(punto);
                                break;

                            case DataSourceTypeEnum.Markers:
                                break;

                            default:
                                // Reached only for a value outside the enum; such rows add
                                // nothing.
                                continue;
                        }

                        GMarker marker = new GMarker(punto);

                        GIcon icon;
                        // The icon becomes the marker's options only when CreateIcon found an
                        // image value.
                        if (CreateIcon(p, out icon))
                        {
                            marker.options = new GMarkerOptions(icon);
                        }

                        if (!string.IsNullOrEmpty(DataGInfoWindowTextField))
                        {
                            object gInfoWindowTextValue = DataBinder.GetPropertyValue(p, DataGInfoWindowTextField);
                            // Null or DBNull text leaves the marker to be added on its own below.
                            if (gInfoWindowTextValue != DBNull.Value && gInfoWindowTextValue != null)
                            {
                                // A value that is not a string throws InvalidCastException here.
                                String gInfoWindowTextString = (string)gInfoWindowTextValue;
                                if (!string.IsNullOrEmpty(gInfoWindowTextString))
                                {
                                    // The continue below skips the separate Add(marker) for this
                                    // row, so the marker is handed over only inside the info
                                    // window.
                                    GInfoWindow infowindow = new GInfoWindow(marker, gInfoWindowTextString);
                                    Add(infowindow);

                                    continue;
                                }
                            }
                        }

                        Add(marker);
                    }
                }

                switch (DataSourceType)
                {
                    case DataSourceTypeEnum.Polygons:
                    case DataSourceTypeEnum.PolygonsAndMarkers:
                        // A polygon needs at least three points, e.g. two rows of Polygons type
                        // add nothing at all, since those rows made no markers either.
                        if (puntos.Count > 2)
                        {
                            GPolygon gPolygon = DataSourceGPolygonBase ?? new GPolygon();
                            // The bound points replace any points already set on the base polygon.
                            gPolygon.points = puntos;
                            Add(gPolygon);
                        }
                        break;

                    case DataSourceTypeEnum.Polylines:
                    case DataSourceTypeEnum.PolylinesAndMarkers:
                        // A polyline needs at least two points; with one row of Polylines type
                        // nothing is added.
                        if (puntos.Count > 1)
                        {
                            GPolyline gPolyline = DataSourceGPolylineBase ?? new GPolyline();
                            gPolyline.points = puntos;
                            Add(gPolyline);
                        }
                        break;
                }
            }
        }
        private bool CreateIcon(object dataItem, out GIcon icon)
        {
            // icon is always assigned, even when the method returns false, as out parameters
            // require.
            icon = new GIcon();

            if (string.IsNullOrEmpty(DataGIconImageField))
            {
                return false;
            }

            object gIconImageValue = DataBinder.GetPropertyValue(dataItem, DataGIconImageField);
            // Only null and DBNull count as missing for the image. For the other fields only null
            // is checked: a DBNull's text is empty, so the shadow becomes empty and the size and
            // anchor parses see one part and skip.
            if (gIconImageValue != DBNull.Value && gIconImageValue != null)
            {
                icon.image = gIconImageValue.ToString();

                object gIconShadowValue = null;
                object gIconAnchorValue = null;
                object gIconSizeValue = null;
                object gIconShadowSizeValue = null;
                object gInfoWindowAnchorValue = null;

                if (!string.IsNullOrEmpty(DataGIconShadowField))
                {
                    gIconShadowValue = DataBinder.GetPropertyValue(dataItem, DataGIconShadowField);
                }
                if (!string.IsNullOrEmpty(DataGIconAnchorField))
                {
                    gIconAnchorValue = DataBinder.GetPropertyValue(dataItem, DataGIconAnchorField);
                }
                if (!string.IsNullOrEmpty(DataGIconSizeField))
                {
                    gIconSizeValue = DataBinder.GetPropertyValue(dataItem, DataGIconSizeField);
                }
                if (!string.IsNullOrEmpty(DataGIconShadowSizeField))
                {
                    gIconShadowSizeValue = DataBinder.GetPropertyValue(dataItem, DataGIconShadowSizeField);
                }
                if (!string.IsNullOrEmpty(DataGInfoWindowAnchorField))
                {
                    gInfoWindowAnchorValue = DataBinder.GetPropertyValue(dataItem, DataGInfoWindowAnchorField);
                }

                if (gIconShadowValue != null)
                {
                    icon.shadow = gIconShadowValue.ToString();
                }

                if (gIconSizeValue != null)
                {
                    // Expects "width,height", e.g. "32,32" gives GSize(32,32). The parts are read
                    // with the current thread culture, unlike the US culture used for coordinates,
                    // and any other part count leaves iconSize unset.
                    string[] aGIconSizeValue = gIconSizeValue.ToString().Split(',');
                    if (aGIconSizeValue.Length == 2)
                    {
                        icon.iconSize = new GSize(Convert.ToDouble(aGIconSizeValue[0]), Convert.ToDouble(aGIconSizeValue[1]));
                    }
                }

                if (gIconAnchorValue != null)
                {
                    // Expects integer "x,y", e.g. "16,32" gives GPoint(16,32); a decimal such as
                    // "16.5" throws FormatException.
                    string[] aGIconAnchorValue = gIconAnchorValue.ToString().Split(',');
                    if (aGIconAnchorValue.Length == 2)
                    {
                        icon.iconAnchor = new GPoint(Convert.ToInt32(aGIconAnchorValue[0]), Convert.ToInt32(aGIconAnchorValue[1]));
                    }
                }

                if (gIconShadowSizeValue != null)
                {
                    string[] aGIconShadowSizeValue = gIconShadowSizeValue.ToString().Split(',');
                    // Same "width,height" form and culture as the icon size.
                    if (aGIconShadowSizeValue.Length == 2)
                    {
                        icon.shadowSize = new GSize(Convert.ToDouble(aGIconShadowSizeValue[0]),Convert.ToDouble(aGIconShadowSizeValue[1]));
                    }
                }

                if (gInfoWindowAnchorValue != null)
                {
                    // Same integer "x,y" form as the icon anchor.
                    string[] aGInfoWindowAnchorValue = gInfoWindowAnchorValue.ToString().Split(',');
                    if (aGInfoWindowAnchorValue.Length == 2)
                    {
                        icon.infoWindowAnchor = new GPoint(Convert.ToInt32(aGInfoWindowAnchorValue[0]), Convert.ToInt32(aGInfoWindowAnchorValue[1]));
                    }
                }

                // True once an image value exists, even if every other field was empty or could
                // not be parsed.
                return true;
            }

            return false;
        }

        #endregion

    }
}

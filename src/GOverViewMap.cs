/*
 * Describes a small overview inset attached to a main map and renders it as JavaScript. Settings
 * and collections are filled through the add methods. ToString(source) then writes code that adds
 * a GOverviewMapControl to the map named by source and polls every 100 ms until the inset's own
 * map exists. Inside that callback it applies the map type and appends the script of the stored
 * controls, listeners and polylines. The ID names the client variable that holds the inset map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GOverViewMap
    {
        #region Viewstate

        /// <summary>
        /// Built on first read as "GOverViewMap_" plus a generated id and fixed after that; there
        /// is no setter.
        /// </summary>
        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(_Id)) _Id = "GOverViewMap_" + GMapHelper.GUniqueID;
                return _Id;
            }
        }

        #endregion

        #region Options

        private bool _enableContinuousZoom = true;
        private bool _enableDoubleClickZoom = true;
        private bool _enableGKeyboardHandler = true;

        public bool enableContinuousZoom
        {
            get { return _enableContinuousZoom; }
            set { _enableContinuousZoom = value; }
        }

        public bool enableDoubleClickZoom
        {
            get { return _enableDoubleClickZoom; }
            set { _enableDoubleClickZoom = value; }
        }

        public bool enableGKeyboardHandler
        {
            get { return _enableGKeyboardHandler; }
            set { _enableGKeyboardHandler = value; }
        }
        #endregion

        #region Lists

        private Dictionary<string, GControl> _GControls = new Dictionary<string, GControl>();
        /// <summary>
        /// Keyed by control name, so each pre-built control appears at most once.
        /// </summary>
        private Dictionary<string, GControl> GControls
        {
            get { return _GControls; }
            set { _GControls = value; }
        }

        private List<GListener> _listeners = new List<GListener>();
        private List<GListener> listeners
        {
            get { return _listeners; }
            set { _listeners = value; }
        }

        private List<GMarker> _gMarkers = new List<GMarker>();
        private List<GMarker> gMarkers
        {
            get { return _gMarkers; }
            set { _gMarkers = value; }
        }

        private List<GInfoWindow> _gInfoWindows = new List<GInfoWindow>();
        private List<GInfoWindow> gInfoWindows
        {
            get { return _gInfoWindows; }
            set { _gInfoWindows = value; }
        }

        private List<GShowMapBlowUp> _gShowMapBlowUps = new List<GShowMapBlowUp>();
        private List<GShowMapBlowUp> gShowMapBlowUps
        {
            get { return _gShowMapBlowUps; }
            set { _gShowMapBlowUps = value; }
        }

        private List<GInfoWindowTabs> _gInfoWindowTabs = new List<GInfoWindowTabs>();
        private List<GInfoWindowTabs> gInfoWindowTabs
        {
            get { return _gInfoWindowTabs; }
            set { _gInfoWindowTabs = value; }
        }

        private List<GPolyline> _polylines = new List<GPolyline>();
        private List<GPolyline> polylines
        {
            get { return _polylines; }
            set { _polylines = value; }
        }
        #endregion

        /// <summary>
        /// Rendered through GMapType.getType and applied to the inset in the generated script.
        /// </summary>
        public GMapType.GTypes mapType
        {
            get { return _mapType; }
            set { _mapType = value; }
        }
        private GMapType.GTypes _mapType;

        /// <summary>
        /// When null, GOverviewMapControl is created without arguments.
        /// </summary>
        public GSize gSize
        {
            get { return _gSize; }
            set { _gSize = value; }
        }
        private GSize _gSize;

        private GCustomCursor customCursor
        {
            get { return _customCursor; }
            set { _customCursor = value; }
        }
        private GCustomCursor _customCursor;

        private string _Id = string.Empty;

        #region Constructors

        public GOverViewMap()
        {

        }
        #endregion

        #region Service Methods
        public void addCustomCursor(GCustomCursor customCursor)
        {
            this.customCursor = customCursor;
        }

        /// <summary>
        /// A second control with the same name replaces the first, so calling addControl_MapType
        /// twice keeps the later position. An empty dictionary is swapped for a new one, and
        /// existing entries are never dropped.
        /// </summary>
        private void addControl(GControl control)
        {
            if (GControls.Count == 0) GControls = new Dictionary<string, GControl>();
            GControls[control.name] = control;
        }

        public void addControl_MapType(GControlPosition position)
        {
            addControl(new GControl(GControl.preBuilt.MapTypeControl, position));
        }

        /// <summary>
        /// Default placements: the map-type control goes top left and the scale control bottom
        /// left.
        /// </summary>
        public void addControl_MapType()
        {
            addControl_MapType(new GControlPosition(GControlPosition.position.Top_Left));
        }

        public void addControl_Scale(GControlPosition position)
        {
            addControl(new GControl(GControl.preBuilt.ScaleControl, position));
        }

        public void addControl_Scale()
        {
            addControl_Scale(new GControlPosition(GControlPosition.position.Bottom_Left));
        }

        public void addListener(GListener listener)
        {
            if (listeners.Count == 0) listeners = new List<GListener>();
            listeners.Add(listener);
        }

        /// <summary>
        /// The listener is bound to this inset's ID, so the handler fires on the overview map
        /// rather than on the main map.
        /// </summary>
        public void addListener(GListener.Event myEvent, string handler)
        {
            if (listeners.Count == 0) listeners = new List<GListener>();
            addListener(new GListener(ID, myEvent, handler));
        }

        private void addGMarker(GMarker gMarker)
        {
            if (gMarkers.Count == 0) gMarkers = new List<GMarker>();
            gMarkers.Add(gMarker);
        }

        private void addInfoWindow(GInfoWindow infoWindow)
        {
            if (gInfoWindows.Count == 0) gInfoWindows = new List<GInfoWindow>();
            gInfoWindows.Add(infoWindow);
        }

        private void addShowMapBlowUp(GShowMapBlowUp mapBlowUp)
        {
            if (gShowMapBlowUps.Count == 0) gShowMapBlowUps = new List<GShowMapBlowUp>();
            gShowMapBlowUps.Add(mapBlowUp);
        }

        private void addInfoWindowTabs(GInfoWindowTabs infoWindowTabs)
        {
            if (gInfoWindowTabs.Count == 0) gInfoWindowTabs = new List<GInfoWindowTabs>();
            gInfoWindowTabs.Add(infoWindowTabs);
        }

        public void addPolyline(GPolyline polyline)
        {
            if (polylines.Count == 0) polylines = new List<GPolyline>();
            polylines.Add(polyline);
        }
        #endregion

        /// <summary>
        /// Placeholders: {0} is the main map variable, {1} this ID, {2} the map type's script, {3}
        /// the size as a constructor argument (or nothing when gSize is null), and {4} the
        /// maptypechanged event name. Doubled braces are literal braces for AppendFormat. _{1} and
        /// {1} are assigned without var, so both become page globals. The type is set once through
        /// a 1 ms timeout and again whenever the main map's type changes, which keeps the inset in
        /// step.
        /// </summary>
        public string ToString(string source)
        {
            StringBuilder output = new StringBuilder();

            output.AppendFormat(@"
_{1} = new GOverviewMapControl({3});
{0}.addControl(_{1});

var {0}GOverviewMapControl_setInterval = setInterval(
function ()
{{
    {1} = _{1}.getOverviewMap();

    if ({1}) 
    {{      
        clearInterval({0}GOverviewMapControl_setInterval);
        setTimeout('{1}.setMapType({2});', 1);    
        GEvent.addListener({0}, '{4}', function() {{ {1}.setMapType({2}); }});


", source, ID, GMapType.getType(mapType), (gSize != null ? gSize.ToString("new") : string.Empty), GListener.Event.maptypechanged.ToString("F"));
            #region Controls
            // Everything appended from here lands inside the if block, after the inset map exists,
            // so each item's script can refer to the ID variable.
            foreach (KeyValuePair<string, GControl> pair in GControls)
            {
                output.Append(pair.Value.ToString(ID));
            }
            #endregion

            #region Listeners
            foreach (GListener g in listeners)
            {
                output.Append(g.ToString());
            }
            #endregion

            #region GPolylines
            // Polylines are rendered against this ID, so they are drawn on the inset map.
            foreach (GPolyline polyline in polylines)
            {
                output.Append(polyline.ToString(ID));
            }
            #endregion

            // Append does not unescape braces, so this writes }} literally. One brace closes the
            // if block and the other closes the polling function; then 100 ms is passed to
            // setInterval.
            output.Append("}},100);");

            return output.ToString();
        }




    }

}

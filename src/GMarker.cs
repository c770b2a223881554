/*
 * Describes one map marker and writes the script that creates it, either from a point and options
 * or by reusing a marker variable already present in the page script. ToString(source) produces a
 * complete declare-and-add sequence for a map. The three-argument overload builds only the
 * constructor call, and MarkerManager uses that one. Icon declarations are gathered in a separate
 * builder and placed in front of the marker script.
 */
using System;
using System.Text;

using Subgurim.Controles.GoogleChartIconMaker;

namespace Subgurim.Controles
{
    ///<summary>
    ///Summary description for GMarker.
    ///</summary>
    [Serializable]
    public class GMarker
    {
        private string _ID = string.Empty;

        public string ID
        {
            get
            {
                // Built on first read from marker_ plus GMapHelper.GUniqueID and then kept, so
                // every line of script written for this marker uses one name. An empty value makes
                // the next read build a new name.
                if (string.IsNullOrEmpty(_ID))
                {
                    _ID = "marker_" + Web.GMapHelper.GUniqueID;
                }
                return _ID;
            }
            set { _ID = value; }
        }

        private GLatLng _point;
        public GLatLng point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// Reads the expression stored on point, or returns empty when point is null. Setting it
        /// creates a GLatLng first if needed, which is how the string constructor ends up with a
        /// non-null point.
        /// </summary>
        public string javascript_GLatLng
        {
            get
            {
                if (point != null)
                    return point.javascript_GLatLng;
                
                return string.Empty;
            }
            set
            {
                if (point == null)
                    point = new GLatLng();
                point.javascript_GLatLng = value;
            }
        }

        private string _javascript_GMarker = string.Empty;
        /// <summary>
        /// When this is not empty, ToString(source) reuses this existing script expression instead
        /// of constructing a new marker.
        /// </summary>
        public string javascript_GMarker
        {
            get { return _javascript_GMarker; }
            set { _javascript_GMarker = value; }
        }


        private GMarkerOptions _options;

        public GMarkerOptions options
        {
            get { return _options; }
            set { _options = value; }
        }

        private MarkerTracker _markerTracker;
        public MarkerTracker markerTracker
        {
            get { return _markerTracker; }
            set { _markerTracker = value; }
        }

        public GMarker()
        {

        }

        public GMarker(GLatLng point)
        {
            this.point = point;
        }

        public GMarker(GLatLng point, GIcon icon)
        {
            this.point = point;
            options = new GMarkerOptions(icon);
        }

        public GMarker(GLatLng point, GMarkerOptions options)
        {
            this.point = point;
            this.options = options;
        }

        /// <summary>
        /// A N pseudocode can be used. Ex. GOverviewMapControl.getCenter()
        /// </summary>
        /// <param name="javascript_GLatLng">A N pseudocode can be used. Ex. GOverviewMapControl.getCenter()</param>
        public GMarker(string javascript_GLatLng)
        {
            this.javascript_GLatLng = javascript_GLatLng;
        }

        public void AddMarkerTracker()
        {
            AddMarkerTracker(null);
        }

        /// <summary>
        /// Each call creates a new tracker and replaces any earlier one; with null options the
        /// tracker keeps whatever options its constructor set.
        /// </summary>
        public void AddMarkerTracker(MarkerTrackerOptions markerTrackerOptions)
        {
            this.markerTracker = new MarkerTracker();
            if (markerTrackerOptions != null)
            {
                this.markerTracker.markerTrackerOptions = markerTrackerOptions;
            }
        }

        /// <summary>
        /// The var prefix is written here, so the inner overload is called with declareVariable
        /// false; otherwise the script would contain var twice. Example of the reuse branch, with
        /// javascript_GMarker m1 and source map: var marker_x =
        /// m1;map.removeOverlay(m1);map.addOverlay(marker_x);
        /// </summary>
        public virtual string ToString(string source)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("var {0} = ", ID);

            if (string.IsNullOrEmpty(javascript_GMarker))
            {
                StringBuilder sbIcono = new StringBuilder();
                sb.Append(ToString(source, false, ref sbIcono));
                sb.AppendFormat("{0}.id = '{0}';", ID);
                sb.AppendFormat("{0}.gtype = 'marker';", ID);

                //archivo de icono, para evitar + de un new GIcon por icono
                sb.Insert(0, sbIcono);
            }
            else
            {
                sb.AppendFormat("{0};", javascript_GMarker);
                sb.AppendFormat("{0}.removeOverlay({1});", source, javascript_GMarker);
            }

            sb.AppendFormat("{0}.addOverlay({1});", source, ID);

            // The tracker is given the map and the marker variable just before its text is
            // appended, so it refers to this marker's current ID.
            if (markerTracker != null)
            {
                markerTracker.map = source;
                markerTracker.markerID = this.ID;
                sb.Append(markerTracker);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes new followed by the runtime type name, so a subclass such as LabeledMarker gets
        /// its own constructor without overriding this method. The position comes from point when
        /// it is set, otherwise from the map's getCenter(). The options text from GetProperties
        /// follows directly inside the parentheses, as in new GMarker(&lt;point text&gt;&lt;options
        /// text&gt;);
        /// </summary>
        public virtual string ToString(string source, bool declareVariable, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();
            if (declareVariable)
                sb.AppendFormat("var {0} = ", ID);

            sb.AppendFormat("new {0}(", GetType().Name);
            if (point != null)            
                sb.Append(point.ToString("new"));                            
            else if (!string.IsNullOrEmpty(javascript_GLatLng))            
                sb.AppendFormat(javascript_GLatLng);
            else            
                sb.AppendFormat(Web.GMapHelper.UsCulture, "{0}.getCenter()", source);
            sb.Append(GetProperties(ref sbIcono));
            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Returns empty when no options are set, so the call becomes new GMarker(&lt;point
        /// text&gt;);
        /// </summary>
        protected virtual string GetProperties(ref StringBuilder sbIcono)
        {
            if (options != null)
                return options.ToString(ref sbIcono);
            return string.Empty;
        }
    }
}

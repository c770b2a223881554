/*
 * Collects a list of GLatLng points plus stroke settings and renders them as client script that
 * builds a GPolyline and adds it to a named map object. Styling comes from the setters, from a
 * System.Drawing.Color, or is copied from a GPolygon's stroke. ToString(source) is the only output
 * path: it declares a point array, creates the polyline from it, tags it with an id and a type,
 * and calls addOverlay on source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GPolyline
    {
        private string _color = "#0000FF";
        private string _ID = string.Empty;
        private double _opacity = 1;
        private List<GLatLng> _points = new List<GLatLng>();
        private string _PolylineID = string.Empty;
        private int _weight = 2;
        private bool _geodesic;
        private bool _clickable = true;

        /// <summary>
        /// Both identifiers are generated from GMapHelper.GUniqueID on first read and then kept, so
        /// repeated ToString calls reuse the same script variable names.
        /// </summary>
        public string ID { get { if (string.IsNullOrEmpty(_ID)) { _ID = "polylinePoints_" + GMapHelper.GUniqueID; } return _ID; } set { _ID = value; } }
        public string PolylineID { get { if (string.IsNullOrEmpty(_PolylineID)) { _PolylineID = "polylineID_" + GMapHelper.GUniqueID; } return _PolylineID; } set { _PolylineID = value; } }
        public List<GLatLng> points { get { return _points; } set { _points = value; } }
        public int weight { get { return _weight; } set { _weight = value; } }
        /// <summary>
        /// Clamped to the range 0 to 1; for example 1.5 is stored as 1 and -0.2 as 0.
        /// </summary>
        public double opacity { get { return _opacity; } set { if (value > 1) { _opacity = 1; } else if (value < 0) { _opacity = 0; } else { _opacity = value; } } }
        public string color { get { return _color; } set { _color = GMapHelper.SetColor(value); } }
        public Color colorNet
        {
            get { return GMapHelper.GetColorFromString(color); }
            // Each channel is written as two hex digits and alpha is dropped, so
            // Color.FromArgb(128, 255, 0, 16) becomes #FF0010 before SetColor runs.
            set { color = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
        }
        public bool geodesic { get { return _geodesic; } set { _geodesic = value; } }
        public bool clickable { get { return _clickable; } set { _clickable = value; } }

        public GPolyline() { }

        public GPolyline(List<GLatLng> points) { this.points = points; }
        public GPolyline(GPolygon polygon) { addFromPolygon(polygon, true); }
        public GPolyline(List<GLatLng> points, string color) { this.points = points; this.color = color; }
        public GPolyline(List<GLatLng> points, Color color) { this.points = points; this.colorNet = color; }
        public GPolyline(List<GLatLng> points, string color, int weight) { this.points = points; this.color = color; this.weight = weight; }
        public GPolyline(List<GLatLng> points, Color color, int weight) { this.points = points; this.colorNet = color; this.weight = weight; }
        public GPolyline(List<GLatLng> points, string color, int weight, double opacity) { this.points = points; this.color = color; this.weight = weight; this.opacity = opacity; }
        public GPolyline(List<GLatLng> points, Color color, int weight, double opacity) { this.points = points; this.colorNet = color; this.weight = weight; this.opacity = opacity; }

        public void Add(GLatLng point)
        {
            points.Add(point);
        }

        /// <summary>
        /// Appends the polygon's points after any existing ones rather than replacing them; with
        /// setPolygonStyles the polygon's stroke color, opacity and weight overwrite this line's
        /// own.
        /// </summary>
        public void addFromPolygon(GPolygon polygon, bool setPolygonStyles)
        {
            points.AddRange(polygon.points);

            if (setPolygonStyles)
            {
                color = polygon.strokeColor;
                opacity = polygon.strokeOpacity;
                weight = polygon.strokeWeight;
            }
        }

        public string ToString(string source)
        {
            StringBuilder sb = new StringBuilder();
            // With no points nothing is emitted, not even the array declaration.
            if (points.Count <= 0)
            {
                return string.Empty;
            }

            sb.AppendFormat("var {0} = [];", ID);
            foreach (GLatLng point in points)
            {
                sb.AppendFormat(GMapHelper.UsCulture, "{0}.push({1});", ID, point.ToString("new"));
            }

            // These positional arguments are written straight after the array name in the
            // constructor call, which is why StartOfCollection is a comma; they are added in the
            // order color, weight, opacity.
            AdvancedCollection ac = new AdvancedCollection();
            ac.StartOfCollection = ",";
            ac.NameValuesSeparator = ",";

            if (!string.IsNullOrEmpty(color))
            {
                ac.Add(string.Format("\"{0}\"", color));
            }

            if (weight >= 0)
            {
                ac.Add(weight.ToString());
            }

            ac.Add(string.Format(GMapHelper.UsCulture, "{0}", opacity));

            JSONCollection jc = new JSONCollection();

            // Options are added only when they differ from their defaults: clickable false or
            // geodesic true.
            if (!clickable)
            {
                jc.Add("clickable", clickable, !clickable, typeof(bool));
            }
            if (geodesic)
            {
                jc.Add("geodesic", geodesic, geodesic, typeof(bool));
            }

            sb.AppendFormat("var {0} = new GPolyline({1}{2}{3});", PolylineID, ID, ac, jc);
            sb.AppendFormat("{0}.id = '{0}';", PolylineID);
            sb.AppendFormat("{0}.gtype = 'polyline';", PolylineID);

            sb.AppendFormat("{0}.addOverlay({1});", source, PolylineID);
            return sb.ToString();
        }
    }
}

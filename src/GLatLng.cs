/*
 * A latitude/longitude pair. It lives in view state, so it is serializable. Its plain text form is
 * "lat,lng" in the US culture; ToString("new") writes the script expression that builds it, or the
 * script expression set in javascript_GLatLng. Equality compares the two numbers.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GLatLng
    {
        private double _lat;
        private double _lng;
        private string _javascript_GLatLng = string.Empty;

        public GLatLng()
        {
        }

        public GLatLng(double lat, double lng)
        {
            this.lat = lat;
            this.lng = lng;
        }

        public double lat { get { return _lat; } set { _lat = value; } }
        public double lng { get { return _lng; } set { _lng = value; } }

        /// <summary>
        /// A script expression that stands for the point, e.g. "point" or "map.getCenter()".
        /// </summary>
        public string javascript_GLatLng { get { return _javascript_GLatLng; } set { _javascript_GLatLng = value; } }

        public override string ToString()
        {
            return lat.ToString(GMapHelper.UsCulture) + "," + lng.ToString(GMapHelper.UsCulture);
        }

        public string ToString(string param)
        {
            switch (param.ToLower())
            {
                case "new":
                    if (!string.IsNullOrEmpty(javascript_GLatLng))
                        return javascript_GLatLng;
                    return string.Format("new GLatLng({0})", ToString());
                default:
                    return ToString();
            }
        }

        public string Serialize()
        {
            return ToString();
        }

        public static GLatLng DeSerialize(string serializedLatLng)
        {
            string[] parts = serializedLatLng.Split(',');
            return new GLatLng(Convert.ToDouble(parts[0], GMapHelper.UsCulture), Convert.ToDouble(parts[1], GMapHelper.UsCulture));
        }

        public static GLatLng operator +(GLatLng a, GLatLng b)
        {
            return new GLatLng(a.lat + b.lat, a.lng + b.lng);
        }

        public static GLatLng operator /(GLatLng a, double d)
        {
            return new GLatLng(a.lat / d, a.lng / d);
        }

        public static bool operator ==(GLatLng a, GLatLng b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.lat == b.lat && a.lng == b.lng;
        }

        public static bool operator !=(GLatLng a, GLatLng b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as GLatLng;
        }

        public override int GetHashCode()
        {
            return lat.GetHashCode() ^ lng.GetHashCode();
        }
    }
}

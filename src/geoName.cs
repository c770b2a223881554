/*
 * Holds one place result with its coordinates, country, distance and bearing, and looks up ground
 * elevations on demand. The two elevation properties use int.MinValue as not-yet-known, call
 * getElevation on first read and store the answer through their setters. getElevation queries the
 * GeoNames srtm3 service and, if that gives an empty body, the gtopo30 service, returning
 * int.MinValue when neither yields a number.
 */
using System;
using System.Net;
using System.Xml.Serialization;

namespace Subgurim.Controles
{
    /// <summary>
    /// This is the main class to deal with the int result in the GCountryPostalCodeResult GCityPostalCodeResultyPostalCodeResult GCountryNeighbourResult GCountryNeighbourResult
    /// </summary>
    public class geoName
    {
        private double _distance;
        private double _bearing;
        private GLatLng _initialPoint;
        private double _lat;
        private double _lng;
        private GLatLng _nearestPlacePoint;

        private string _countryCode = string.Empty;
        private string _countryName = string.Empty;
        private string _fcl = string.Empty;
        private string _fcode = string.Empty;
        private string _geonameId = string.Empty;
        /// <summary>
        /// int.MinValue means not fetched; a failed lookup also returns int.MinValue, so each later
        /// read repeats the web request.
        /// </summary>
        private int _initialPointElevation = int.MinValue;

        private string _name = string.Empty;
        private int _nearestPlaceElevation = int.MinValue;

        public string name { get { return _name; } set { _name = value; } }
        public double lat { get { return _lat; } set { _lat = value; } }

        public double lng { get { return _lng; } set { _lng = value; } }
        internal string geonameId { get { return _geonameId; } set { _geonameId = value; } }
        public string countryCode { get { return _countryCode; } set { _countryCode = value; } }
        public string countryName { get { return _countryName; } set { _countryName = value; } }
        internal string fcl { get { return _fcl; } set { _fcl = value; } }
        internal string fcode { get { return _fcode; } set { _fcode = value; } }
        public double distance { get { return _distance; } set { _distance = value; } }
        public double bearing { get { return _bearing; } set { _bearing = value; } }
        public int initialPointElevation
        {
            get
            {
                // Without an initialPoint there is nothing to look up, and the sentinel is
                // returned.
                if (_initialPointElevation == int.MinValue && initialPoint != null)
                {
                    initialPointElevation = getElevation(initialPoint);
                }
                return _initialPointElevation;
            }
            set { _initialPointElevation = value; }
        }
        public int nearestPlaceElevation
        {
            get
            {

                // nearestPlacePoint is built from lat and lng when unset, so this lookup runs
                // unless the point was assigned null.
                if (_nearestPlaceElevation == int.MinValue && nearestPlacePoint != null)
                {
                    nearestPlaceElevation = getElevation(nearestPlacePoint);
                }
                return _nearestPlaceElevation;
            }
            set { _nearestPlaceElevation = value; }
        }

        /// <summary>
        /// Both points are excluded from XML serialization; after deserializing, the nearest place
        /// is rebuilt from lat and lng on first read.
        /// </summary>
        [XmlIgnore]
        public GLatLng initialPoint { get { return _initialPoint; } set { _initialPoint = value; } }

        [XmlIgnore]
        public GLatLng nearestPlacePoint
        {
            get
            {
                if (null == _nearestPlacePoint)
                {
                    // Built once from the current lat and lng; later changes to lat or lng do not
                    // update it.
                    _nearestPlacePoint = new GLatLng(lat, lng);
                }
                return _nearestPlacePoint;
            }
            set { _nearestPlacePoint = value; }
        }

        /// <summary>
        /// http://www.geonames.org/export/ws-overview.html
        /// return int.MinValue if can' retrieve data
        /// </summary>
        public static int getElevation(GLatLng point)
        {
            string strResponse = null;
            int returnValue = int.MinValue;

            using (WebClient webClient = new WebClient())
            {
                // Coordinates are formatted with GMapHelper.UsCulture so the query string does not
                // follow the server's culture.
                string strUrlGeoName = string.Format("http://ws.geonames.org/srtm3?lat={0}&lng={1}", point.lat.ToString(Subgurim.Web.GMapHelper.UsCulture), point.lng.ToString(Subgurim.Web.GMapHelper.UsCulture));
                string strUrlGeoName2 = string.Format("http://ws.geonames.org/gtopo30?lat={0}&lng={1}", point.lat.ToString(Subgurim.Web.GMapHelper.UsCulture), point.lng.ToString(Subgurim.Web.GMapHelper.UsCulture));
                try
                {
                    strResponse = webClient.DownloadString(strUrlGeoName);

                    if (!string.IsNullOrEmpty(strResponse))
                    {
                        // The whole response body is parsed as an integer; any other text throws
                        // FormatException, which ends the lookup with int.MinValue and skips the
                        // second service.
                        returnValue = Convert.ToInt32(strResponse);
                    }

                    // The second service is asked only when the first gave an empty body.
                    if (returnValue == int.MinValue)
                    {
                        strResponse = webClient.DownloadString(strUrlGeoName2);

                        if (!string.IsNullOrEmpty(strResponse))
                        {
                            returnValue = Convert.ToInt32(strResponse);
                        }
                    }
                }
                // An unreachable service or a body that is no number gives int.MinValue.
                catch (WebException)
                {
                }
                catch (FormatException)
                {
                }
            }

            return returnValue;
        }
    }
}

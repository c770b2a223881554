/*
 * Queries the GeoNames findNearbyPlaceName web service for places near a point and deserializes
 * the XML reply into an inverseGeocoding object. radius and N use int.MinValue to mean unset, and
 * language uses an empty string; unset values are left out of the query string. The request is a
 * blocking download. Each returned geoName then has initialPoint set to the queried point, so
 * results carry their origin.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Subgurim.Web;

namespace Subgurim.Controles {
    /// <summary>
    /// Description of inverseGeocodingManager.
    /// </summary>
    /// 


    public class inverseGeocodingManager
    {
        private GLatLng _point;
        /// <summary>
        /// int.MinValue is the "not given" marker for radius and N, checked by identity when the
        /// URL is built; any other value, including 0 or negatives, is sent.
        /// </summary>
        private int _radius = int.MinValue;
        private int _N = int.MinValue;
        private string _language = string.Empty;

        public GLatLng point { get { return this._point; } set { this._point = value; } }
        public int radius { get { return this._radius; } set { this._radius = value; } }
        public int N { get { return this._N; } set { this._N = value; } }
        public string language { get { return this._language; } set { this._language = value; } }


        public inverseGeocodingManager(GLatLng point, int radius, int N, string language)
        {
            this.point = point;
            this.radius = radius;
            this.N = N;
            this.language = language;
        }
        /// <summary>
        /// Each shorter overload chains to a longer one, filling the missing arguments with the
        /// unset markers.
        /// </summary>
        public inverseGeocodingManager(GLatLng point, int radius, int N)
            : this(point, radius, N, string.Empty) { }
        public inverseGeocodingManager(GLatLng point, int radius)
            : this(point, radius, int.MinValue) { }
        public inverseGeocodingManager(GLatLng point, int radius, string language)
            : this(point, radius, int.MinValue)
        {
            this.language = language;
        }
        public inverseGeocodingManager(GLatLng point, string language)
            : this(point, int.MinValue, int.MinValue)
        {
            this.language = language;
        }

        public inverseGeocodingManager(GLatLng point)
            : this(point, int.MinValue) { }

        public inverseGeocoding inverseGeoCodeRequest()
        {
            // The slots {2}, {3} and {4} take the radius, lang and maxRows parameters, each
            // preceded by its own "&" or empty. For example, lat 40.5, lng -3.7 and radius 10 with
            // the rest unset give "...?lat=40.5&lng=-3.7&radius=10".
            string requestUrl = "http://ws.geonames.org/findNearbyPlaceName?lat={0}&lng={1}{2}{3}{4}";

            // Coordinates are formatted with UsCulture so the decimal separator is a period. A
            // null point throws NullReferenceException here.
            string url = String.Format(requestUrl,
                point.lat.ToString(GMapHelper.UsCulture),
                point.lng.ToString(GMapHelper.UsCulture),
                (this.radius == int.MinValue ? string.Empty : "&radius=" + this.radius),
                (string.IsNullOrEmpty(this.language) ? string.Empty : "&lang=" + this.language),
                (this.N == int.MinValue ? string.Empty : "&maxRows=" + this.N)
                );

            string retour;
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                // DownloadString blocks until the reply arrives and throws WebException on network or
                // HTTP errors. Before deserializing, every digit-comma-digit sequence in the whole
                // reply, text values included, is rewritten with a period.
                retour = wc.DownloadString(url);
            }

            //Commas are used as decimal separator.
            retour = Regex.Replace(retour, @"(\d),(\d)", "$1.$2");


            XmlSerializer xs = new XmlSerializer(typeof(inverseGeocoding));

            XmlTextReader reader = new XmlTextReader(new StringReader(retour));
            // With no resolver, the reader does not fetch external DTDs or entities referenced by
            // the reply.
            reader.XmlResolver = null;

            // The using block disposes the reader after deserializing, including when Deserialize
            // throws.
            using (reader)
            {
                // Malformed XML makes Deserialize throw InvalidOperationException; the as cast
                // yields null only if the result is not an inverseGeocoding.
                inverseGeocoding result = xs.Deserialize(reader) as inverseGeocoding;

                if (result != null)
                {
                    foreach (geoName item in result.geonames)
                    {
                        // Stamps each result with the query point, which is the only link between
                        // a returned place and the coordinate it was searched from.
                        item.initialPoint = point;
                    }
                }

                return result;
            }
        }
    }

}

/*
 * Geocodes a free-text query by building a query string, sending an HTTP GET to the maps geo
 * endpoint, and either returning the raw response text or parsing XML output into a GeoCode
 * object. The public overloads fill in defaults (xml output, empty country code, null viewport)
 * and, in the instance methods, the control's GoogleKey. They then pass to the private
 * five-argument geoCodeRequest or straight to GetGeoCodeRequestCore. Only the GeoCode path checks
 * the key first. The string-returning overloads send the request whatever the key is.
 */
#region Using directives

using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using GMaps.Classes.Helpers;
using Subgurim.Helpers;
using Subgurim.Web;
using Subgurim.Controls.GoogleMaps;

#endregion

namespace Subgurim.Controles
{
    public partial class GMap
    {


        /// <summary>
        /// Returns null without any network call when Key is null or empty. Otherwise it fetches
        /// the response text and parses it, so every caller must pass xml output for the parse to
        /// find any elements.
        /// </summary>
        private static GeoCode geoCodeRequest(string query, string Key, GeoCode.outputEnum output, string baseCountryCode, GLatLngBounds viewport)
        {
            if (!string.IsNullOrEmpty(Key))
            {
                string xml = GetGeoCodeRequestCore(query, Key, output, baseCountryCode, viewport);
                return GetGeoCodeFromXML(xml);
            }
            return null;
        }

        /// <summary>
        /// This method will geCode a query string
        /// </summary>
        /// <param name="query">The city</param>
        public static GeoCode geoCodeRequest(string query, string Key, GLatLngBounds viewport)
        {
            return geoCodeRequest(query, Key, GeoCode.outputEnum.xml, string.Empty, viewport);
        }

        public static GeoCode geoCodeRequest(string query, string Key, string baseCountryCode)
        {
            return geoCodeRequest(query, Key, GeoCode.outputEnum.xml, baseCountryCode, null);
        }

        public static GeoCode geoCodeRequest(string query, string Key)
        {
            return geoCodeRequest(query, Key, GeoCode.outputEnum.xml, string.Empty, null);
        }

        /// <summary>
        /// These string-returning overloads skip the key check and the parsing, and return the
        /// response body as sent in the requested output format.
        /// </summary>
        public static string geoCodeRequest(string query, string Key, GeoCode.outputEnum output, GLatLngBounds viewport)
        {
            return GetGeoCodeRequestCore(query, Key, output, string.Empty, viewport);
        }
        public static string geoCodeRequest(string query, string Key, GeoCode.outputEnum output)
        {
            return GetGeoCodeRequestCore(query, Key, output, string.Empty, null);
        }

        public static string geoCodeRequest(string query, string Key, GeoCode.outputEnum output, string baseCountryCode)
        {
            return GetGeoCodeRequestCore(query, Key, output, baseCountryCode, null);
        }

        /// <summary>
        /// Return the GeoCode object looking for the given query.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        [Obsolete("Use getGeoCodeRequest instead")]
        public GeoCode geoCodeRequest(string query)
        {
            // Behaves exactly like getGeoCodeRequest(query); both use the control's GoogleKey with
            // xml output and no country code or viewport.
            return geoCodeRequest(query, GoogleKey, GeoCode.outputEnum.xml, string.Empty, null);
        }

        public GeoCode getGeoCodeRequest(string query)
        {
            return geoCodeRequest(query, GoogleKey, GeoCode.outputEnum.xml, string.Empty, null);
        }

        public GeoCode getGeoCodeRequest(string query, string baseCountryCode)
        {
            return geoCodeRequest(query, GoogleKey, GeoCode.outputEnum.xml, baseCountryCode, null);
        }

        public GeoCode getGeoCodeRequest(string query, GLatLngBounds viewport)
        {
            return geoCodeRequest(query, GoogleKey, GeoCode.outputEnum.xml, string.Empty, viewport);
        }

        public GeoCode getGeoCodeRequest(string query, string baseCountryCode, GLatLngBounds viewport)
        {
            return geoCodeRequest(query, GoogleKey, GeoCode.outputEnum.xml, baseCountryCode, viewport);
        }

        /// <summary>
        /// Elements are matched by name alone, at any depth, in document order. A repeated name
        /// overwrites the value stored earlier, and a field whose element never appears keeps the
        /// value GeoCode was constructed with.
        /// </summary>
        private static GeoCode GetGeoCodeFromXML(string xml)
        {
            GeoCode geoCode = new GeoCode();
            using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)))
            {
                // With no resolver, the reader does not fetch external DTDs or entities referenced
                // by the response.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "name":
                                geoCode.name = reader.ReadString();
                                break;

                            case "code":
                                string cod = reader.ReadString();
                                if (string.IsNullOrEmpty(cod))
                                {
                                    // This continue resumes the outer read loop, which has the
                                    // same effect as break here because nothing follows the
                                    // switch. An empty code leaves Status.code unchanged.
                                    continue;
                                }

                                // Non-numeric text makes Convert.ToInt32 throw a FormatException,
                                // which propagates out of the parse and out of the public call.
                                geoCode.Status.code = Convert.ToInt32(cod);
                                break;

                            case "request":
                                geoCode.Status.request = reader.ReadString();
                                break;

                            case "address":
                                geoCode.Placemark.address = reader.ReadString();
                                break;

                            case "AddressDetails":
                                if (!reader.HasAttributes)
                                {
                                    continue;
                                }

                                // Whatever the first attribute is named, its value is read as the
                                // accuracy. An element without attributes, or with an empty first
                                // value, leaves accuracy unchanged.
                                reader.MoveToAttribute(0);
                                string accuracy = reader.Value;
                                if (string.IsNullOrEmpty(accuracy))
                                {
                                    continue;
                                }

                                geoCode.Placemark.AddressDetails.accuracy = Convert.ToInt32(accuracy);
                                break;

                            case "CountryNameCode":
                                geoCode.Placemark.AddressDetails.Country.CountryNameCode = reader.ReadString();
                                break;

                            case "AdministrativeAreaName":
                                geoCode.Placemark.AddressDetails.Country.AdministrativeArea.AdministrativeAreaName = reader.ReadString();
                                break;

                            case "SubAdministrativeAreaName":
                                geoCode.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.SubAdministrativeAreaName = reader.ReadString();
                                break;

                            case "LocalityName":
                                geoCode.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.LocalityName = reader.ReadString();
                                break;

                            case "ThoroughfareName":
                                geoCode.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.Thoroughfare.ThoroughfareName = reader.ReadString();
                                break;

                            case "PostalCodeNumber":
                                geoCode.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.PostalCode.PostalCodeNumber = reader.ReadString();
                                break;

                            case "coordinates":
                                string coord = reader.ReadString();
                                if (string.IsNullOrEmpty(coord))
                                {
                                    continue;
                                }

                                // The text is longitude first, then latitude, with anything after
                                // ignored. "-3.70,40.41,0" gives lat 40.41 and lng -3.70. Text
                                // with no comma is skipped.
                                string[] alatlng = coord.Split(',');
                                if (alatlng.Length < 2)
                                {
                                    continue;
                                }
                                // Parsing uses the culture in GMapHelper.UsCulture rather than the
                                // thread's culture, so the result does not change with the
                                // server's regional settings.
                                geoCode.Placemark.coordinates.lat = Convert.ToDouble(alatlng[1], GMapHelper.UsCulture);
                                geoCode.Placemark.coordinates.lng = Convert.ToDouble(alatlng[0], GMapHelper.UsCulture);
                                break;
                        }
                    }
                }
            }
            return geoCode;
        }

        private static string GetGeoCodeRequestCore(string query, string Key, GeoCode.outputEnum output, string baseCountryCode, GLatLngBounds viewport)
        {
            // Collapses each run of two or more whitespace characters into one space. "Main  \t
            // St" becomes "Main St", while a single tab is left as it is. UrlEncode then turns the
            // spaces into '+'.
            query = Regex.Replace(query, @"\s{2,}", " ");
            query = HttpUtility.UrlEncode(query);
            QueryStringParameterCollection collection = new QueryStringParameterCollection();
            collection.Add("q", query);
            collection.Add("output", output.ToString());
            collection.Add("key", Key);
            collection.Add("oe", "ISO-8859-1");

            // The gl parameter is added only for a non-empty country code, so the default
            // string.Empty sends no gl at all.
            if (!string.IsNullOrEmpty(baseCountryCode))
            {
                collection.Add("gl", baseCountryCode);
            }
            if (viewport != null)
            {
                // The viewport is sent as its centre (ll) and span (spn), each in the ToString
                // form of those objects and URL-encoded. The viewport is sent only when it is
                // non-null.
                collection.Add("ll", HttpUtility.UrlEncode(viewport.getCenter().ToString()));
                collection.Add("spn", HttpUtility.UrlEncode(viewport.toSpan().ToString()));
            }

            // The collection's string form is appended directly after the path, so it must supply
            // its own leading separator.
            string sUrl = string.Format("http://maps.google.com/maps/geo{0}", collection);
            // GetResponse throws a WebException on connection failures and error status codes.
            // This method does not catch it, so it reaches the caller.
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sUrl);
            // Disposing frees the connection: requests beyond the host's connection limit wait for one.
            using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
            using (StreamReader oStreamReader = new StreamReader(oResponse.GetResponseStream()))
            {
                // Reads the whole body into one string. StreamReader decodes it as UTF-8 unless
                // the stream starts with a byte-order mark, whatever the oe value sent above.
                return oStreamReader.ReadToEnd();
            }
        }
    }
}

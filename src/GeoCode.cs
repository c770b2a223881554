/*
 * Root of the object tree that an XML serializer fills from an address lookup answer: a status and
 * one placemark. Both are created up front, so they can be read after construction without a null
 * check. valid reports success only when the status code is 200, so a fresh, unfilled object is
 * not valid because its code is 0.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCode.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("kml", Namespace = "http://earth.google.com/kml/2.0")]
    public class GeoCode
    {
        public enum outputEnum { xml, kml, csv, json }

        private GeoCodePlacemark _placemark = new GeoCodePlacemark();
        private GeoCodeStatus _status = new GeoCodeStatus();
        private string _name;

        public GeoCode()
        {
        }

        /// <summary>
        /// Excluded from serialization because it is computed from Status rather than read from the
        /// answer.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool valid
        {
            get { return Status.code == 200; }
        }

        [ System.Xml.Serialization.XmlElement("name")]
        [ System.Xml.Serialization.XmlElement("Response")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ System.Xml.Serialization.XmlElement("Status")]
        [ System.Xml.Serialization.XmlElement("Response")]
        public GeoCodeStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [System.Xml.Serialization.XmlElement("Response")]
        [System.Xml.Serialization.XmlElement("Placemark")]
        public GeoCodePlacemark Placemark
        {
            get { return _placemark; }
            set { _placemark = value; }
        }
    }
}

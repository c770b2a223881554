/*
 * Root of the object tree that an address lookup answer fills: a name, a status and one placemark,
 * each under one element name, so an XML serializer can write the tree and read it back. Status
 * and placemark are created up front, so they can be read after construction without a null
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
            get { return Status.codeStatus == GeoCodeStatus.CodeEnum.Success; }
        }

        [ System.Xml.Serialization.XmlElement("name")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ System.Xml.Serialization.XmlElement("Status")]
        public GeoCodeStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [System.Xml.Serialization.XmlElement("Placemark")]
        public GeoCodePlacemark Placemark
        {
            get { return _placemark; }
            set { _placemark = value; }
        }
    }
}

/*
 * XmlSerializer root for a "geonames" element. Each repeated "geoname" child becomes an entry in
 * the geonames list, which stays null until it is set.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace Subgurim.Controles
{
    [Serializable]
    [XmlRoot("geonames")]
    public class inverseGeocoding
    {
        private List<geoName> _geonames;

        public inverseGeocoding() { }

        [XmlElement("geoname")]
        public List<geoName> geonames { get { return _geonames; } set { _geonames = value; } }
    }
}

/*
 * Locality level of the parsed address: the locality name and two child nodes, a street part and a
 * postal code part. Both children are created at construction, so either can be read directly even
 * when the answer lacked it.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeLocality.
    /// </summary>
    public class GeoCodeLocality
    {
        private string _LocalityName;
        private GeoCodePostalCode _PostalCode = new GeoCodePostalCode();
        private GeoCodeThoroughfare _Thoroughfare = new GeoCodeThoroughfare();

        public GeoCodeLocality()
        {
        }

        public string LocalityName
        {
            get { return _LocalityName; }
            set { _LocalityName = value; }
        }

        public GeoCodeThoroughfare Thoroughfare
        {
            get { return _Thoroughfare; }
            set { _Thoroughfare = value; }
        }

        public GeoCodePostalCode PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; }
        }
    }
}

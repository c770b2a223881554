/*
 * Second level of the parsed address tree: an accuracy number plus the country node. The country
 * node is created eagerly so callers can step into it without a null check.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeAddressDetails.
    /// </summary>
    public class GeoCodeAddressDetails
    {
        private int _accuracy;
        private GeoCodeCountry _country = new GeoCodeCountry();

        public GeoCodeAddressDetails()
        {
        }

        public int accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        public GeoCodeCountry Country
        {
            get { return _country; }
            set { _country = value; }
        }
    }
}

/*
 * One place found by an address lookup: the address text, its coordinates and the nested address
 * parts. The coordinates and details objects are created with the placemark, so a chain such as
 * AddressDetails.Country stays non-null unless a setter replaces a link with null.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodePlacemark.
    /// </summary>
    public class GeoCodePlacemark
    {
        private string _address;
        private GeoCodeAddressDetails _addressdetails = new GeoCodeAddressDetails();
        private GLatLng _coordinates = new GLatLng();

        public GeoCodePlacemark()
        {
        }

        public string address
        {
            get { return _address; }
            set { this._address = value; }
        }

        public GLatLng coordinates
        {
            get { return _coordinates; }
            set { _coordinates = value; }
        }

        public GeoCodeAddressDetails AddressDetails
        {
            get { return _addressdetails; }
            set { _addressdetails = value; }
        }
    }
}

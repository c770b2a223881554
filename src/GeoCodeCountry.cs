/*
 * Country level of the parsed address: the country code text and the administrative area beneath
 * it. The area is built eagerly, so Country.AdministrativeArea is non-null unless a setter assigns
 * null.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeCountry.
    /// </summary>
    public class GeoCodeCountry
    {
        private string _countryNameCode;
        private GeoCodeAdministrativeArea _administrativearea = new GeoCodeAdministrativeArea();

        public GeoCodeCountry()
        {
        }

        public string CountryNameCode
        {
            get { return _countryNameCode; }
            set { _countryNameCode = value; }
        }

        public GeoCodeAdministrativeArea AdministrativeArea
        {
            get { return _administrativearea; }
            set { _administrativearea = value; }
        }
    }
}

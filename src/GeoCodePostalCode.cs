/*
 * Leaf of the parsed address tree that holds the postal code as text, so leading zeros and letters
 * are kept as given.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodePostalCode.
    /// </summary>
    public class GeoCodePostalCode
    {
        private string _PostalCodeNumber;

        public GeoCodePostalCode()
        {
        }

        public string PostalCodeNumber
        {
            get { return _PostalCodeNumber; }
            set { _PostalCodeNumber = value; }
        }
    }
}

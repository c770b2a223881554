/*
 * Leaf of the parsed address tree that holds only the street name text; it stays null until set.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeThoroughfare.
    /// </summary>
    public class GeoCodeThoroughfare
    {
        private string _ThoroughfareName;

        public GeoCodeThoroughfare()
        {
        }

        public string ThoroughfareName
        {
            get { return _ThoroughfareName; }
            set { _ThoroughfareName = value; }
        }
    }
}

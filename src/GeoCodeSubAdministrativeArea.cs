/*
 * Sub-area level of the parsed address tree: its name and the locality below it. The locality is
 * built with the object, so the next step down is ready to read.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeSubAdministrativeArea.
    /// </summary>
    public class GeoCodeSubAdministrativeArea
    {
        private string _SubAdministrativeAreaName;
        private GeoCodeLocality _Locality = new GeoCodeLocality();

        public GeoCodeSubAdministrativeArea()
        {
        }

        public string SubAdministrativeAreaName
        {
            get { return _SubAdministrativeAreaName; }
            set { _SubAdministrativeAreaName = value; }
        }

        public GeoCodeLocality Locality
        {
            get { return _Locality; }
            set { _Locality = value; }
        }
    }
}

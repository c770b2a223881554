/*
 * Area level of the parsed address, between country and sub-area: a name plus a sub-area node. The
 * sub-area exists from construction, so lookups can walk down the tree without checking each step
 * for null.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeAdministrativeArea.
    /// </summary>
    public class GeoCodeAdministrativeArea
    {
        private string _AdministrativeAreaName;
        private GeoCodeSubAdministrativeArea _SubAdministrativeArea = new GeoCodeSubAdministrativeArea();

        public GeoCodeAdministrativeArea()
        {
        }

        public string AdministrativeAreaName
        {
            get { return _AdministrativeAreaName; }
            set { _AdministrativeAreaName = value; }
        }

        public GeoCodeSubAdministrativeArea SubAdministrativeArea
        {
            get { return _SubAdministrativeArea; }
            set { _SubAdministrativeArea = value; }
        }
    }
}

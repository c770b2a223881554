/*
 * A plain record of a country code, country name and region, exposed both as public fields and
 * through getter methods that return those same fields.
 */
namespace Subgurim.Controles
{
    public class Region
    {
        public string countryCode;
        public string countryName;
        public string region;

        public Region() { }

        public Region(string countryCode, string countryName, string region)
        {
            this.countryCode = countryCode;
            this.countryName = countryName;
            this.region = region;
        }

        public string getcountryCode()
        {
            return countryCode;
        }

        public string getcountryName()
        {
            return countryName;
        }

        public string getregion()
        {
            return region;
        }
    }
}

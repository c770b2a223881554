/*
 * Holds a country code and a name, both fixed by the constructor and read back through getCode and
 * getName.
 */
namespace Subgurim.Controles
{

    /// <summary>
    /// Summary description for Country.
    /// </summary>
    public class Country
    {
        string code;
        string name;

        public Country(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        public string getCode()
        {
            return this.code;
        }

        public string getName()
        {
            return this.name;
        }


    }
}

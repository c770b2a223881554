/*
 * Sets up AdvancedCollection to render name=value pairs joined by "&" after a leading "?".
 * EndOfCollection is left as the base class sets it.
 */
using Subgurim.Helpers;

namespace Subgurim.Helpers{
    public class QueryStringParameterCollection : AdvancedCollection {
        public QueryStringParameterCollection() : base() {
            StartOfCollection = "?";
            NameValueSeparator = "=";
            NameValuesSeparator = "&";
        }
    }
}

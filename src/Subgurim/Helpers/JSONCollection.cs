/*
 * An AdvancedCollection set up with JSON object delimiters, plus a helper that joins strings into
 * a JSON array.
 */
using System.Collections.Generic;
using System.Text;

namespace Subgurim.Helpers{
    public class JSONCollection : AdvancedCollection {
        /// <summary>
        /// The parameterless form starts output with ",{", so it can follow earlier arguments.
        /// </summary>
        public JSONCollection() : this(true) { }

        public JSONCollection(bool addInitialComma) : base() {
            StartOfCollection = addInitialComma ? ",{" : "{";
            NameValueSeparator = ":";
            NameValuesSeparator = ",";
            EndOfCollection = "}";
        }

        /// <summary>
        /// Items are written raw, without quotes or escaping, and null or empty items are dropped.
        /// For example, {"a", null, "b"} gives [a,b].
        /// </summary>
        public static string ToJSONArrayFromICollection(ICollection<string> collection) {
            StringBuilder sb = new StringBuilder();
            int actual = 0;

            sb.Append("[");
			foreach (string str in collection) {
				if (!string.IsNullOrEmpty(str)){
					// actual counts only written items, so skipped leading entries cause no
					// leading comma.
					if (actual++ > 0)
						sb.Append(",");
					sb.Append(str);
				}
			}
            sb.Append("]");

            return sb.ToString();
        }

    }
}

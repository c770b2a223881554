/*
 * Sets up an AdvancedCollection so its items are wrapped in parentheses and separated by commas,
 * the form of a script call's argument list.
 */
namespace Subgurim.Helpers
{
    /// <summary>
    /// Represents the attributes provided to a method organized into a collection.
    /// </summary>
    public class MethodAttributesCollection : AdvancedCollection
    {
        /// <summary>
        /// New instance of the MethodAttributesCollection class.
        /// </summary>
        public MethodAttributesCollection()
        {
            this.StartOfCollection = "(";
            this.NameValuesSeparator = ",";
            this.EndOfCollection = ")";
        }
    }
}

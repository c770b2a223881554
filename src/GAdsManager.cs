/*
 * Builds the client-side script that creates and enables a JavaScript GAdsManager. The caller
 * supplies the map expression, and the options text is appended to it. On each render, the
 * helpSubgurim share is compared with the current millisecond to pick one of two publisher ids.
 * The generated variable name comes from ID. ID is fixed on first read, so both statements in the
 * script refer to the same variable.
 */
using System;
using System.Text;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GAdsManager
    {
        /// <summary>
        /// Values are shares in thousandths. Millisecond runs from 0 to 999, so _50percentHelp
        /// (500) picks the built-in id when the millisecond is 0 to 499. NoHelp (0) never picks it,
        /// and FullHelp (1000) always does.
        /// </summary>
        public enum HelpSubgurimEnum
        {
            NoHelp = 0,
            _25percentHelp = 250,
            _50percentHelp = 500,
            _75percentHelp = 750,
            FullHelp = 1000
        }

        private const string subgurimPublisherId = "pub-0000000000000000";

        private string _ID;
        public string ID { 
            get { 
                // The id is generated lazily and then cached, so later reads return the same name
                // unless it is assigned again.
                if (string.IsNullOrEmpty(_ID))
                    _ID = "GAdsManager_" + GMapHelper.GUniqueID;
                return this._ID;
            } 
            set {
                this._ID = value; 
            }
        }

        private string _publisherId;
        public string publisherId { get { return this._publisherId; } set { _publisherId = value; } }

        private GAdsManagerOptions _options = new GAdsManagerOptions();
        public GAdsManagerOptions options { get { return this._options; } set { _options = value; } }

        private HelpSubgurimEnum _helpSubgurim;
        public HelpSubgurimEnum helpSubgurim { get { return this._helpSubgurim; } set { _helpSubgurim = value; } }

        public GAdsManager(string publisherId, HelpSubgurimEnum helpSubgurim)
        {
            this.publisherId = publisherId;
            this.helpSubgurim = helpSubgurim;   
        }

        public GAdsManager(string publisherId, HelpSubgurimEnum helpSubgurim, GAdsManagerOptions options)
            :this(publisherId, helpSubgurim)
        {
            this.options = options;
        }

        /// <summary>
        /// source is inserted unquoted as a JavaScript expression, and the chosen publisher id is
        /// wrapped in single quotes.
        /// </summary>
        public string ToString(string source)
        {
            // the share in thousandths, compared with DateTime.Now.Millisecond, decides which publisher id is used
            string publisherIdTemp = ((int)helpSubgurim > DateTime.Now.Millisecond)
                ? subgurimPublisherId : this.publisherId;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"var {0} = new GAdsManager({1},'{2}'{3});", this.ID, source, publisherIdTemp, options.ToString());

            // The enable call reads ID again, which matches the declaration only because the
            // getter caches the generated value.
            sb.AppendFormat(@"{0}.enable();", this.ID);

            return sb.ToString();
        }
    }
}

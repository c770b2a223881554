/*
 * Builds the script statement that creates a marker tracker tied to one marker and one map, each
 * named by its script identifier. ToString registers its packed script resource through
 * GMapHelper, so every page that writes the tracker includes it, also after a postback that
 * restores the tracker from view state. ToString requires both map and markerID. It then passes
 * markerID, map and the options object, in that order, through a MethodAttributesCollection. That
 * collection wraps the arguments in parentheses and separates them with commas.
 */
using System;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
        /// <summary>
        /// Description of MarkerTracker.
        /// </summary>
        [Serializable]
        public class MarkerTracker : IUtilityLibrary
        {
            /// <summary>
            /// Unique identifier for the MarkerTracker
            /// </summary>
            private string _ID;
            public string ID
            {
                get
                {
                    // The ID is generated on the first read and then kept, so the declaration and
                    // any later references share one variable name. Setting it to null or empty
                    // makes the next read generate a fresh one.
                    if (string.IsNullOrEmpty(this._ID))
                    {
                        this._ID = "MarkerTracker_" + GMapHelper.GUniqueID;
                    }
                    return this._ID;
                }
                set
                {
                    this._ID = value;
                }
            }
            public string JavascriptFileKey
            {
                get
                {
                    // A fixed key; it is the value passed to GMapHelper.AddJavascriptFileResource
                    // when the tracker is written.
                    return "markertracker_packed";
                }
            }

            /// <summary>
            /// Identifier for the marker to be used to track
            /// </summary>
            private string _markerID;
            public string markerID
            {
                get
                {
                    return this._markerID;
                }
                set
                {
                    this._markerID = value;
                }
            }

            /// <summary>
            /// Identifier for the Map
            /// </summary>
            private string _map;
            public string map
            {
                get
                {
                    return this._map;
                }
                set
                {
                    this._map = value;
                }
            }

            /// <summary>
            /// MarkerTracker options
            /// </summary>
            private MarkerTrackerOptions _markerTrackerOptions = new MarkerTrackerOptions();
            public MarkerTrackerOptions markerTrackerOptions
            {
                get
                {
                    return this._markerTrackerOptions;
                }
                set
                {
                    this._markerTrackerOptions = value;
                }
            }

            /// <summary>
            /// Constructor for the MarkerTracker
            /// </summary>
            public MarkerTracker()
            {
            }

            /// <summary>
            /// Constructor for the MarkerTracker
            /// </summary>
            /// <param name="markerTrackerOptions"></param>
            public MarkerTracker(MarkerTrackerOptions markerTrackerOptions)
                : this()
            {
                // This replaces the default options instance; any value assigned here, including
                // null, is what ToString adds as the third argument.
                this.markerTrackerOptions = markerTrackerOptions;
            }

            public void AddJavascriptFileResource()
            {
                GMapHelper.AddJavascriptFileResource(this.JavascriptFileKey);
            }

            /// <summary>
            /// Returns a MarkerTracker javascript object
            /// </summary>
            /// <returns>javascript object of the MarkerTracker</returns>
            public override string ToString()
            {
                // Both identifiers must be set before rendering; otherwise a plain Exception is
                // thrown and no script is produced.
                if (string.IsNullOrEmpty(this.map) || string.IsNullOrEmpty(this.markerID))
                {
                    throw new Exception("A map and a marker should be defined");
                }

                AddJavascriptFileResource();

                MethodAttributesCollection mac = new MethodAttributesCollection();
                // The argument order is fixed: marker, then map, then options. With markerID "m1"
                // and map "map1", the statement starts "var MarkerTracker_… = new
                // MarkerTracker(m1,map1," followed by the rendered options.
                mac.Add(this.markerID);
                mac.Add(this.map);
                mac.Add(this.markerTrackerOptions);

                return String.Format("var {0} = new MarkerTracker{1};", this.ID, mac);
            }
        }
}

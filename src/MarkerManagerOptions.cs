/*
 * Collects the options for a marker manager and renders them as a script object through
 * JSONCollection. Each option is emitted only when it differs from its unset value: -1 for
 * borderPadding, 0 for maxZoom and false for trackMarkers.
 */
using System;
using Subgurim.Helpers;

namespace Subgurim.Controles
{
        /// <summary>
        /// Description of MarkerManagerOptions.
        /// </summary>

        [Serializable]
        public class MarkerManagerOptions
        {
            /// <summary>
            /// The amount of space (in pixels) to set aside around the borders of the screen (from the visible map region) when deciding what markers to place on or remove from the map.
            /// </summary>
            private int _boderPadding = -1;
            /// <summary>
            /// It starts at -1 and is emitted from 0 up.
            /// </summary>
            public int borderPadding
            {
                get
                {
                    return this._boderPadding;
                }
                set
                {
                    this._boderPadding = value;
                }
            }

            /// <summary>
            /// The maximum zoom level at which markers will ever be shown. Markers that should be visible at zoom levels greater than or equal to this value will be permanently added to the map, and always displayed. If you can't see markers at high zoom levels, reduce this value
            /// </summary>
            private int _maxZoom;
            /// <summary>
            /// It starts at 0 and is emitted only when positive, so leaving it at 0 omits maxZoom
            /// altogether.
            /// </summary>
            public int maxZoom
            {
                get
                {
                    return this._maxZoom;
                }
                set
                {
                    this._maxZoom = value;
                }
            }

            /// <summary>
            /// If true, the markers will be automatically added to the map display and maintained as the bounds of visible map area changed. The tracking will be cleared when the map type changes.
            /// </summary>
            private bool _trackMarkers;
            public bool trackMarkers
            {
                get
                {
                    return this._trackMarkers;
                }
                set
                {
                    this._trackMarkers = value;
                }
            }

            /// <summary>
            /// Returns the Javascript object to be created with the MarkerManagerOptions
            /// </summary>
            /// <returns>Javascript MarkerManagerOptions Object</returns>
            public string ToString()
            {
                // This ToString has no override keyword, so it runs only through a
                // MarkerManagerOptions-typed reference; called through object, the default
                // ToString runs instead.
                JSONCollection jc = new JSONCollection();

                // The third argument is the include condition, so trackMarkers appears only when
                // true. For example, borderPadding 50, maxZoom 0 and trackMarkers true produce an
                // object holding only trackMarkers and borderPadding.
                jc.Add("trackMarkers", this.trackMarkers, this.trackMarkers, typeof(bool));
                jc.Add("borderPadding", this.borderPadding, this.borderPadding >= 0);
                jc.Add("maxZoom", this.maxZoom, this.maxZoom > 0);

                return jc.ToString();
            }
        }
}

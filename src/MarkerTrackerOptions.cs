/*
 * Collects the options for a marker tracker and renders them as a script object through
 * JSONCollection. Numeric options start at -1, meaning unset, and are emitted only when 0 or
 * greater; string options are emitted only when non-empty, and quickPanEnabled only when false.
 * iconScale and opacity are clamped to 0–1 when set, so once assigned they can never return to the
 * unset -1. The color is stored as a "#RRGGBB" string and converted back to a Color on read.
 */
using System;
using System.Drawing;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
        /// <summary>
        /// Description of MarkerTrackerOptions.
        /// </summary>
        [Serializable]
        public class MarkerTrackerOptions
        {
            /// <summary>
            /// Allow icon sixe to grow or shrink when changing zoom level. Icon Scaling for marker tracking arrows, a positive number around 0.5 is usually desired (defaults to 1)
            /// </summary>
            private double _iconScale = -1;
            /// <summary>
            /// The setter clamps to 0–1: 1.5 becomes 1 and -0.2 becomes 0. The initial -1 therefore
            /// lasts only until the first assignment, after which the value is always emitted.
            /// </summary>
            public double iconScale
            {
                get
                {
                    return this._iconScale;
                }
                set
                {
                    this._iconScale = (value < 0 ? 0 : value > 1 ? 1 : value);
                }
            }

            /// <summary>
            /// Padding for the marker tracking area (defaults to 0)
            /// </summary>
            private int _padding = -1;
            /// <summary>
            /// -1 means unset; any value from 0 up, including 0, is emitted.
            /// </summary>
            public int padding
            {
                get
                {
                    return this._padding;
                }
                set
                {
                    this._padding = value;
                }
            }

            /// <summary>
            /// Line color for tracking area
            /// </summary>
            private string _color;
            /// <summary>
            /// The getter parses the stored string through GMapHelper, which receives null if no
            /// color was set. The setter writes two hex digits each for R, G and B and drops alpha,
            /// so Color.FromArgb(255, 10, 200) is stored as "#FF0AC8".
            /// </summary>
            public Color color
            {
                get
                {
                    return GMapHelper.GetColorFromString(this._color);
                }
                set
                {
                    this._color = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                }
            }

            /// <summary>
            /// Line weight for tracking area (defaults to 2)
            /// </summary>
            private int _weight = -1;
            /// <summary>
            /// -1 means unset; 0 and above are emitted as given.
            /// </summary>
            public int weight
            {
                get
                {
                    return this._weight;
                }
                set
                {
                    this._weight = value;
                }
            }

            /// <summary>
            /// Line length for tracking area (defaults to 200)
            /// </summary>
            private int _length = -1;
            /// <summary>
            /// Unset at -1, like weight; any value from 0 up is emitted.
            /// </summary>
            public int length
            {
                get
                {
                    return this._length;
                }
                set
                {
                    this._length = value;
                }
            }

            /// <summary>
            /// Line opacity for tracking area, as a float with range 0-1 (defaults to 1)
            /// </summary>
            private double _opacity = -1;
            public double opacity
            {
                get
                {
                    return this._opacity;
                }
                set
                {
                    // The same 0–1 clamp as iconScale applies, so 2 becomes 1 and any negative
                    // becomes 0, and the unset -1 cannot be restored.
                    this._opacity = (value < 0 ? 0 : value > 1 ? 1 : value);
                }
            }

            /// <summary>
            /// Define the events for the tracking area to listen (defaults to "moveend")
            /// </summary>
            private string _updateEvent;
            public string updateEvent
            {
                get
                {
                    return this._updateEvent;
                }
                set
                {
                    this._updateEvent = value;
                }
            }

            /// <summary>
            /// Define the event for the map panning (defaults to "move")
            /// </summary>
            private string _panEvent;
            public string panEvent
            {
                get
                {
                    return this._panEvent;
                }
                set
                {
                    this._panEvent = value;
                }
            }

            /// <summary>
            /// Override update panning to allow for both quick pan update and callbacks (defaults to true) when true, panEvent is ignored and panning will move in increments with the orriginal jump to new location, then move in increments untill updateEvent fires
            /// </summary>
            private bool _quickPanEnabled = true;
            /// <summary>
            /// Defaults to true and is emitted only when false, so the object carries it only when
            /// it differs from the documented default.
            /// </summary>
            public bool quickPanEnabled
            {
                get
                {
                    return this._quickPanEnabled;
                }
                set
                {
                    this._quickPanEnabled = value;
                }
            }

            /// <summary>
            /// Return the Javascript object of the MarkerTracker
            /// </summary>
            /// <returns>Javascript MarkerTrackerOptions object</returns>
            public override string ToString()
            {
                JSONCollection jc = new JSONCollection(false);

                jc.Add("iconScale", this.iconScale, this.iconScale >= 0);
                jc.Add("padding", this.padding, this.padding >= 0);
                jc.Add("color", this._color, !string.IsNullOrEmpty(this._color), typeof(string));
                jc.Add("weight", this.weight, this.weight >= 0);
                jc.Add("length", this.length, this.length >= 0);
                jc.Add("opacity", this.opacity, this.opacity >= 0);
                jc.Add("updateEvent", this.updateEvent, !string.IsNullOrEmpty(this.updateEvent), typeof(string));
                jc.Add("panEvent", this.panEvent, !string.IsNullOrEmpty(this.panEvent), typeof(string));
                // The include condition is inverted: with iconScale 0.5 and quickPanEnabled false
                // and nothing else set, only iconScale and quickPanEnabled appear.
                jc.Add("quickPanEnabled", this.quickPanEnabled, !this.quickPanEnabled, typeof(bool));

                return jc.ToString();
            }
        }
}

/*
 * Collects the styles for the drag zoom box (opacity, fill color and border) and renders them as a
 * script object through JSONCollection. Each style is emitted only when set. Opacity is unset at
 * -1, and the fill color and border when empty. The fill color is stored as a "#RRGGBB" string and
 * read back as a Color.
 */
using System;
using System.Drawing;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
        /// <summary>
        /// Description of DragZoomBoxStyleOptions.
        /// </summary>
        [Serializable]
        public class DragZoomBoxStyleOptions
        {
            /// <summary>
            /// Default opacity style for the zoom box. Float. -1
            /// </summary>
            private double _opacity = -1;
            public double opacity
            {
                get { return this._opacity; }
                // The setter clamps to 0–1, so the -1 unset marker exists only until the first
                // assignment.
                set { this._opacity = (value < 0 ? 0 : value > 1 ? 1 : value); }
            }

            /// <summary>
            /// Default fill color style for the zoom box. Hex. This is long format, not short (#ABC for example)
            /// </summary>
            private string _fillColor;
            public Color fillColor
            {
                get
                {
                    return GMapHelper.GetColorFromString(this._fillColor);
                }
                set
                {
                    // Only R, G and B are kept, as two hex digits each, so alpha is dropped:
                    // Color.Red becomes "#FF0000".
                    this._fillColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                }
            }

            /// <summary>
            /// Sets the border for the zoom box.
            /// </summary>
            private string _border = string.Empty;
            /// <summary>
            /// A free-form string passed through unchanged; the empty default keeps it out of the
            /// output.
            /// </summary>
            public string border
            {
                get
                {
                    return this._border;
                }
                set
                {
                    this._border = value;
                }
            }

            /// <summary>
            /// Returns the Javascript object to be created with the DragZoomBox
            /// </summary>
            /// <returns>Javascript DragZoomBoxStyleOptions object</returns>
            public override string ToString()
            {
                JSONCollection jc = new JSONCollection(false);
                // An exact comparison with -1 is enough, because clamped values never equal -1 and
                // only the initializer produces it.
                jc.Add("opacity", this.opacity, this.opacity != -1, typeof(double));
                // The stored hex string is sent, not the Color property, so the value is exactly
                // what the setter formatted.
                jc.Add("fillColor", this._fillColor, !string.IsNullOrEmpty(this._fillColor), typeof(string));
                jc.Add("border", this.border, !string.IsNullOrEmpty(this.border), typeof(string));

                return jc.ToString();
            }
        }
}

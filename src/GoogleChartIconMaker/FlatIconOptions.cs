/*
 * Holds the settings of a flat chart icon and turns them into JSON-style object text, leaving out
 * settings still at their unset values. Colors are kept internally as #RRGGBB strings: the color
 * getters convert back through GMapHelper, and the output uses the strings directly. Each
 * constructor chains to the next smaller one, so the fields are always set in the same order.
 */
using System;

using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles.GoogleChartIconMaker
{
    /// <summary>
    /// Summary description for FlatIconOptions.
    /// </summary>
    [Serializable]
    public class FlatIconOptions
    {
        public enum flatIconShapeEnum { circle, roundedrect }

        /// <summary>
        /// -1 means not set: ToString writes width and height only when they are 0 or more.
        /// </summary>
        private int _width = -1;
        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        private int _height = -1;
        public int height
        {
            get { return _height; }
            set { _height = value; }
        }

        private string _primaryColor;
        public System.Drawing.Color primaryColor
        {
            get { return GMapHelper.GetColorFromString(_primaryColor); }
            // Keeps only red, green and blue, each as two hex digits, and drops alpha. Example:
            // Color.FromArgb(255, 0, 128) is stored as #FF0080.
            set { _primaryColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
        }

        private string _shadowColor;
        public System.Drawing.Color shadowColor
        {
            get { return GMapHelper.GetColorFromString(_shadowColor); }
            set { _shadowColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
        }

        private string _label = string.Empty;
        public string label
        {
            get { return _label; }
            set { _label = value; }
        }

        private string _labelColor;
        public System.Drawing.Color labelColor
        {
            get { return GMapHelper.GetColorFromString(_labelColor); }
            set { _labelColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
        }

        /// <summary>
        /// Defaults to 0, and ToString includes it whenever it is 0 or more, so it is written even
        /// when never set.
        /// </summary>
        private int _labelSize;
        public int labelSize
        {
            get { return _labelSize; }
            set { _labelSize = value; }
        }
        

        /// <summary>
        /// Defaults to circle, the enum's first value; only roundedrect reaches the output.
        /// </summary>
        private flatIconShapeEnum _shape;
        public flatIconShapeEnum shape
        {
            get { return _shape; }
            set { _shape = value; }
        }

        public FlatIconOptions()
        {

        }

        public FlatIconOptions(int width, int height) : this()
        {
            this.width = width;
            this.height = height;
        }

        public FlatIconOptions(int width, int height, System.Drawing.Color primaryColor) : this(width, height)
        {
            this.primaryColor = primaryColor;
        }

        public FlatIconOptions(int width, int height, System.Drawing.Color primaryColor, System.Drawing.Color shadowColor) : this(width, height, primaryColor)
        {
            this.shadowColor = shadowColor;
        }

        public FlatIconOptions(int width, int height, System.Drawing.Color primaryColor, System.Drawing.Color shadowColor, string label, System.Drawing.Color labelColor, int labelSize) : this(width, height, primaryColor, shadowColor)
        {
            this.label = label;
            this.labelColor = labelColor;
            this.labelSize = labelSize;
        }

        public FlatIconOptions(int width, int height, System.Drawing.Color primaryColor, System.Drawing.Color shadowColor, string label, System.Drawing.Color labelColor, int labelSize, flatIconShapeEnum shape) : this(width, height, primaryColor, shadowColor, label, labelColor, labelSize)
        {
            this.shape = shape;
        }

        /// <summary>
        /// Each entry is added with the condition under which it appears. Numbers need to be 0 or
        /// more, colors and label need a non-empty string, and shape must not be circle. Example:
        /// new FlatIconOptions(20, 30) yields width 20, height 30 and labelSize 0, and nothing
        /// else.
        /// </summary>
        public override string ToString()
        {
            JSONCollection JSONc = new JSONCollection(false);

            JSONc.Add("width", width, width >= 0);
            JSONc.Add("height", height, height >= 0);
            JSONc.Add("labelSize", labelSize, labelSize >= 0);
            JSONc.Add("primaryColor", _primaryColor, !string.IsNullOrEmpty(_primaryColor), typeof(string));
            JSONc.Add("shadowColor", _shadowColor, !string.IsNullOrEmpty(_shadowColor), typeof(string));
            JSONc.Add("labelColor", _labelColor, !string.IsNullOrEmpty(_labelColor), typeof(string));
            JSONc.Add("label", label, !string.IsNullOrEmpty(label), typeof(string));
            JSONc.Add("shape", shape.ToString(), shape != flatIconShapeEnum.circle, typeof(string));

            return JSONc.ToString();
        }
    }
}

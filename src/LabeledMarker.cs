/*
 * A marker variant that writes new LabeledMarker(...) through the inherited script building, and
 * registers the script file it depends on before producing its full script. Its options property
 * hides the base one. Code that holds the object as a GMarker therefore reads and sets
 * GMarker.options, which this class's output does not use.
 */
using System;
using System.Text;

using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for LabeledMarker.
    /// </summary>
    [Serializable]
    public class LabeledMarker : GMarker, IUtilityLibrary
    {
        public string JavascriptFileKey
        {
            get { return "labeledmarker_packed"; }
        }

        private LabeledMarkerOptions _labeledMarkerOptions = new LabeledMarkerOptions();

        public LabeledMarkerOptions options
        {
            get { return _labeledMarkerOptions; }
            set { _labeledMarkerOptions = value; }
        }

        public LabeledMarker()
        {

        }

        public LabeledMarker(GLatLng point)
            : base(point)
        {

        }

        public LabeledMarker(GLatLng point, GIcon icon)
            : base(point)
        {
            options = new LabeledMarkerOptions(icon);
        }

        public LabeledMarker(GLatLng point, LabeledMarkerOptions options)
            : base(point)
        {
            this.options = options;
        }

        public LabeledMarker(string javascript_GLatLng)
            : base(javascript_GLatLng)
        {

        }

        public void AddJavascriptFileResource()
        {
            GMapHelper.AddJavascriptFileResource(this.JavascriptFileKey);
        }

        /// <summary>
        /// Registers the file before building. The three-argument overload that MarkerManager uses
        /// is inherited unchanged and does not register it.
        /// </summary>
        public override string ToString(string source)
        {
            this.AddJavascriptFileResource();
            return base.ToString(source);
        }

        protected override string GetProperties(ref StringBuilder sbIcono)
        {
            if (options != null)
                return options.ToString(ref sbIcono);
            return string.Empty;
        }
    }
}

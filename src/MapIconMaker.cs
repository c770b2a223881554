/*
 * Builds a client-side marker icon through the MapIconMaker script library. Every constructor
 * chains to the parameterless one, which registers the library's packed script on the current
 * page. ToString writes a call to one of three icon factories, depending on which options object
 * is set.
 */
using System;
using System.Web.UI;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Resources;
using Subgurim.Helpers;
using Subgurim.Web;
using Subgurim.Controles.GoogleChartIconMaker;

namespace Subgurim.Controles
{
    [Serializable]
    public class MapIconMaker : IUtilityLibrary
    {
        /// <summary>
        /// Names the embedded script; GMapHelper turns it into a resource path ending in
        /// mapiconmaker_packed.js.
        /// </summary>
        public string JavascriptFileKey
        {
            get { return "mapiconmaker_packed"; }
        }

        private MarkerIconOptions _markerIconOptions;
        public MarkerIconOptions markerIconOptions
        {
            get { return _markerIconOptions; }
            set { _markerIconOptions = value; }
        }

        private LabeledMarkerIconOptions _labeledMarkerIconOptions;
        public LabeledMarkerIconOptions labeledMarkerIconOptions
        {
            get { return _labeledMarkerIconOptions; }
            set { _labeledMarkerIconOptions = value; }
        }

        private FlatIconOptions _flatIconOptions;
        public FlatIconOptions flatIconOptions
        {
            get { return _flatIconOptions; }
            set { _flatIconOptions = value; }
        }

        #region Constructors

        public MapIconMaker() {
            AddJavascriptFileResource();
        }

        public MapIconMaker(MarkerIconOptions markerIconOptions) : this() {
            this.markerIconOptions = markerIconOptions;
        }

        public MapIconMaker(LabeledMarkerIconOptions labeledMarkerIconOptions) : this() {
            this.labeledMarkerIconOptions = labeledMarkerIconOptions;
        }

        public MapIconMaker(FlatIconOptions flatIconOptions) : this() {
            this.flatIconOptions = flatIconOptions;
        }

        #endregion

        /// <summary>
        /// Does nothing when the current request handler is not a Page, and registers the script at
        /// most once per page type.
        /// </summary>
        public void AddJavascriptFileResource()
        {
            GMapHelper.AddJavascriptFileResource(JavascriptFileKey);
        }

        /// <summary>
        /// Checks the options in a fixed order and uses the first non-null one: marker, then
        /// labeled, then flat. If several are set, only the first is rendered. With none set it
        /// returns an empty string rather than a call.
        /// </summary>
        public override string ToString()
        {
            MethodAttributesCollection mac = new MethodAttributesCollection();

            if (markerIconOptions != null)
            {
                mac.Add(markerIconOptions);
                return string.Format("MapIconMaker.createMarkerIcon({0})", mac);
            }
            else if (labeledMarkerIconOptions != null)
            {
                mac.Add(labeledMarkerIconOptions);
                return string.Format("MapIconMaker.createLabeledMarkerIcon({0})", mac);
            }
            else if (flatIconOptions != null)
            {
                mac.Add(flatIconOptions);
                return string.Format("MapIconMaker.createFlatIcon({0})", mac);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}

/*
 * Describes a marker icon and emits the script that builds it. If a base icon is set, its script
 * is emitted first and the new icon copies it; otherwise the new icon copies the default icon. The
 * icon is then either replaced wholesale by one generated from one of three option sets, checked
 * in a fixed order, or given each property that has been set. Script variable names come from an
 * ID generated on first read and then kept, so later statements and icons built on this one refer
 * to the same variable.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using Subgurim.Helpers;
using Subgurim.Web;
using Subgurim.Controles.GoogleChartIconMaker;

[assembly: TagPrefix("Subgurim.Controles", "gMaps")]
namespace Subgurim.Controles
{
	/// <summary>
	///	http://code.google.com/intl/en-US/apis/maps/documentation/reference.html#GIcon
	/// </summary>
    [Serializable]
    public class GIcon
	{
        #region campos
        private string _ID = string.Empty;
        public string ID
        {
            get 
            {
                // A null or empty ID gets a fresh generated name, even after being set to "".
                if (string.IsNullOrEmpty(_ID))
                {
                    _ID = "icon_" + GMapHelper.GUniqueID;
                }
                return _ID;
            }
            set { _ID = value; }
        }

        private string _image = string.Empty;

        private string _mozPrintImage = string.Empty;

        private string _printImage = string.Empty;

		private string _printShadow = string.Empty;

		private string _shadow = string.Empty;

		private string _transparent = string.Empty;

        public string image { get { return _image; } set { _image = value; } }

        public string shadow { get { return _shadow; } set { _shadow = value; } }

        public GSize iconSize { get; set; }

        public GSize shadowSize { get; set; }

        public GPoint iconAnchor { get; set; }

        public GPoint infoWindowAnchor { get; set; }

        public string printImage { get { return _printImage; } set { _printImage = value; } }

        public string mozPrintImage { get { return _mozPrintImage; } set { _mozPrintImage = value; } }

		public string printShadow { get { return _printShadow; } set { _printShadow = value; } }

		public string transparent { get { return _transparent; } set { _transparent = value; } }

		private GIcon _baseIcon;
		/// <summary>
		/// Reading the base icon's ID first fixes its generated name, and the "baseIcon_" prefix is
		/// then added to that shared object, so it shows wherever that icon is used.
		/// </summary>
		public GIcon baseIcon { get { return _baseIcon; } set { _baseIcon = value; if (value != null) _baseIcon.ID = "baseIcon_" + _baseIcon.ID; } }

        public MarkerIconOptions markerIconOptions { get; set; }

        public LabeledMarkerIconOptions labeledMarkerIconOptions { get; set; }

        public FlatIconOptions flatIconOptions { get; set; }

        /// <summary>
        /// -1 means not set. Only values of zero or above are written.
        /// </summary>
        private int _maxHeight = -1;
        public int maxHeight { get { return _maxHeight; } set { _maxHeight = value; } }

        /// <summary>
        /// Starts empty rather than null, so ToString can check Count without a null test.
        /// </summary>
        private List<GPoint> _imageMap = new List<GPoint>();

        public List<GPoint> imageMap { get { return _imageMap; } set { _imageMap = value; } }

        #endregion


        #region constructors

        public GIcon()
		{
		}

        public GIcon(MarkerIconOptions markerIconOptions)
        {
            this.markerIconOptions = markerIconOptions;
        }

        public GIcon(LabeledMarkerIconOptions labeledMarkerIconOptions)
        {
            this.labeledMarkerIconOptions = labeledMarkerIconOptions;
        }

        public GIcon(FlatIconOptions flatIconOptions)
        {
            this.flatIconOptions = flatIconOptions;
        }

        /// <summary>
        /// The base icon's ID is renamed by the property setter during construction.
        /// </summary>
        public GIcon(GIcon baseIcon)
		{
			this.baseIcon = baseIcon;
		}

		public GIcon(GIcon baseIcon, string image)
			: this(baseIcon)
		{
			this.image = image;
		}

		public GIcon(string image)
		{
			this.image = image;
		}

		public GIcon(string image, string shadow)
			: this(image)
		{
			this.shadow = shadow;
		}
        #endregion

		public override string ToString()
		{
			StringBuilder pString = new StringBuilder();

            if (baseIcon == null)
            {
                pString.AppendFormat("var {0} = new GIcon({1});", ID, "G_DEFAULT_ICON");
            }
            else
            {
                // The base icon's own script is emitted first so its variable exists before the
                // new GIcon copies it. A chain of base icons is therefore emitted recursively from
                // the deepest one outward.
                pString.Append(baseIcon.ToString());
                pString.AppendFormat("var {0} = new GIcon({1});", ID, baseIcon.ID);
            }

            // Only the first non-null option set is used, in this order. Because the generated
            // icon replaces the variable, image, shadow, anchors and other properties set on this
            // object are not written in these branches.
            if (markerIconOptions != null)
            {
                MapIconMaker pMapIconMaker = new MapIconMaker(markerIconOptions);
                pString.AppendFormat("{0} = {1};", ID, pMapIconMaker);
            }
            else if (labeledMarkerIconOptions != null)
            {
                MapIconMaker pMapIconMaker = new MapIconMaker(labeledMarkerIconOptions);
                pString.AppendFormat("{0} = {1};", ID, pMapIconMaker);
            }
            else if (flatIconOptions != null)
            {
                MapIconMaker pMapIconMaker = new MapIconMaker(flatIconOptions);
                pString.AppendFormat("{0} = {1};", ID, pMapIconMaker);
            }
            else
            {
                // Each string is written inside double quotes exactly as it stands; this method
                // adds no escaping.
                if (!string.IsNullOrEmpty(image))
                    pString.AppendFormat("{0}.image = \"{1}\";", ID, image);

                if (!string.IsNullOrEmpty(shadow))
                    pString.AppendFormat("{0}.shadow = \"{1}\";", ID, shadow);

                if (!string.IsNullOrEmpty(printImage))
                    pString.AppendFormat("{0}.printImage = \"{1}\";", ID, printImage);

                if (!string.IsNullOrEmpty(mozPrintImage))
                    pString.AppendFormat("{0}.mozPrintImage = \"{1}\";", ID, mozPrintImage);

                if (!string.IsNullOrEmpty(printShadow))
                    pString.AppendFormat("{0}.printShadow = \"{1}\";", ID, printShadow);

                if (!string.IsNullOrEmpty(transparent))
                    pString.AppendFormat("{0}.transparent = \"{1}\";", ID, transparent);

                // Point and size objects are placed inside new GPoint(...) or new GSize(...), so
                // this relies on their string form being the bare argument list.
                if (iconAnchor != null)
                    pString.AppendFormat("{0}.iconAnchor = new GPoint({1});", ID, iconAnchor);

                if (infoWindowAnchor != null)
                    pString.AppendFormat("{0}.infoWindowAnchor = new GPoint({1});", ID, infoWindowAnchor);

                if (iconSize != null)
                    pString.AppendFormat("{0}.iconSize = new GSize({1});", ID, iconSize);

                if (shadowSize != null)
                    pString.AppendFormat("{0}.shadowSize = new GSize({1});", ID, shadowSize);

                // A height of 0 is written; only negative values are skipped.
                if (maxHeight >= 0)
                    pString.AppendFormat("{0}.maxHeight = {1};", ID, maxHeight.ToString());

                // An empty list writes no imageMap statement.
                if (imageMap.Count > 0)
                {
                    // These settings make the points a bracketed, comma-separated list, for
                    // example [p1,p2,p3], with each point in its own string form.
                    AdvancedCollection col = new AdvancedCollection();
                    col.StartOfCollection = "[";
                    col.EndOfCollection = "]";
                    col.NameValuesSeparator = ",";

                    foreach (GPoint pt in imageMap)
                    {
                        col.Add(pt.ToString());
                    }


                    pString.AppendFormat("{0}.imageMap = {1};", ID, col);
                }
            }
			return pString.ToString();
		}
	}
}

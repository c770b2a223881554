/*
 * Holds the settings for an info window and writes them as a JavaScript object literal, choosing
 * which keys to emit by the overlay type passed to ToString. The constructors fill only the fields
 * each overlay kind reads: title and content for GInfoWindow, selected tab and width for
 * GInfoWindowTabs, and zoom level, map type and width for GShowMapBlowUp. Numeric fields start at
 * -1 and strings at empty or null, so unset values are left out of the output.
 */
using System;
using System.Text;

namespace Subgurim.Controles
{
    /// <summary>
    /// Properties of a InfoWindow or InfoWindowTabs
    /// </summary>
    [Serializable]
    public class GInfoWindowOptions
    {
        /// <summary>
        /// Width is written only when above zero, so both the default of -1 and zero leave it out.
        /// </summary>
        private int _maxWidth = -1;
        /// <summary>
        /// Defaults to GTypes.Normal and has no unset marker, so output for GShowMapBlowUp always
        /// carries a mapType key.
        /// </summary>
        private GMapType.GTypes _mapType;

        private string _maxContent;
        private string _maxTitle;

        /// <summary>
        /// These are emitted verbatim without quotes, so they must hold a JavaScript function name
        /// or expression.
        /// </summary>
        private string _onCloseFn = string.Empty;
        private string _onOpenFn = string.Empty;
        private int _selectedTab = -1;
        private int _zoomLevel = -1;

        public int selectedTab { get { return _selectedTab; } set { _selectedTab = value; } }
        public int maxWidth { get { return _maxWidth; } set { _maxWidth = value; } }
        public string onOpenFn { get { return _onOpenFn; } set { _onOpenFn = value; } }
        public string onCloseFn { get { return _onCloseFn; } set { _onCloseFn = value; } }
        public int zoomLevel { get { return _zoomLevel; } set { _zoomLevel = value; } }
        public GMapType.GTypes mapType { get { return _mapType; } set { _mapType = value; } }

        public string maxContent { get { return _maxContent; } set { _maxContent = value; } }
        public string maxTitle { get { return _maxTitle; } set { _maxTitle = value; } }

        public GInfoWindowOptions()
        {
        }

        /// <summary>
        /// to use in GInfoWindow
        /// </summary>
        public GInfoWindowOptions(string maxTitle, string maxContent)
        {
            this.maxTitle = maxTitle;
            this.maxContent = maxContent;
        }

        /// <summary>
        /// To use in GInfoWindowTabs
        /// </summary>
        public GInfoWindowOptions(int selectedTab)
        {
            this.selectedTab = selectedTab;
        }
        /// <summary>
        /// To use in GInfoWindowTabs
        /// </summary>
        public GInfoWindowOptions(int selectedTab, int maxWidth)
        {
            this.selectedTab = selectedTab;
            this.maxWidth = maxWidth;
        }

        /// <summary>
        /// To use in GShowMapBlowUp
        /// </summary>
        public GInfoWindowOptions(int zoomLevel, GMapType.GTypes mapType)
        {
            this.zoomLevel = zoomLevel;
            this.mapType = mapType;
        }

        /// <summary>
        /// To use in GShowMapBlowUp
        /// </summary>
        public GInfoWindowOptions(int zoomLevel, GMapType.GTypes mapType, int maxWidth)
        {
            this.zoomLevel = zoomLevel;
            this.mapType = mapType;
            this.maxWidth = maxWidth;
        }

        /// <summary>
        /// Each present key is appended with a comma before it whenever an earlier key was written;
        /// first records whether anything has been written yet. For example maxWidth 300 and
        /// selectedTab 2 with tipo GInfoWindowTabs gives {maxWidth:300,selectedTab:2}, and with
        /// nothing set the result is {}.
        /// </summary>
        public string ToString(Type tipo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            bool first = false;

            if (maxWidth > 0)
            {
                sb.Append("maxWidth:" + maxWidth);
                first = true;
            }

            if (!string.IsNullOrEmpty(onCloseFn))
            {
                sb.Append(first ? "," : string.Empty);
                sb.AppendFormat("onCloseFn:{0}", onCloseFn);
                first = true;
            }

            if (!string.IsNullOrEmpty(onOpenFn))
            {
                sb.Append(first ? "," : string.Empty);
                sb.AppendFormat("onOpenFn:{0}", onOpenFn);
                first = true;
            }

            //GShowMapBlowUp
            if (tipo == typeof(GShowMapBlowUp))
            {
                // zoomLevel is optional, but mapType below is appended even when nothing came
                // before it.
                if (zoomLevel > 0)
                {
                    sb.Append(first ? "," : string.Empty);
                    sb.AppendFormat("zoomLevel:{0}", zoomLevel);
                    first = true;
                }

                sb.Append(first ? "," : string.Empty);
                sb.AppendFormat("mapType:{0}", GMapType.getType(mapType));
            }

            //GInfoWindowTabs
            if (tipo == typeof(GInfoWindowTabs) && selectedTab > 0)
            {
                // A selectedTab of zero is skipped along with negative values, since only values
                // above zero are written.
                sb.Append(first ? "," : string.Empty);
                sb.Append("selectedTab:" + selectedTab);
                first = true;
            }

            //GInfoWindow
            if (tipo == typeof(GInfoWindow))
            {
                if (!string.IsNullOrEmpty(maxContent))
                {
                    sb.Append(first ? "," : string.Empty);
                    // Title and content are wrapped in single quotes after PrepareJavascript,
                    // unlike the callback keys, so the script receives them as string text.
                    sb.Append(string.Format("maxContent:'{0}'", Web.GMapHelper.PrepareJavascript(maxContent, false)));
                    first = true;
                }

                if (!string.IsNullOrEmpty(maxTitle))
                {
                    sb.Append(first ? "," : string.Empty);
                    sb.Append(string.Format("maxTitle:'{0}'", Web.GMapHelper.PrepareJavascript(maxTitle, false)));
                    first = true;
                }
            }

            sb.Append("}");

            return sb.ToString();
        }
    }
}

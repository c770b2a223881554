/*
 * Holds the settings of a geocoding search box for a map: labels, error text, how a result is
 * shown, and search hints. Only GetOptions turns settings into script, emitting setter calls on
 * the geocoder object named by source.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GeoCoding
    {
        #region Viewstate

        /// <summary>
        /// Generated lazily as "geoCoder" plus a unique id, and kept until set again.
        /// </summary>
        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(_ID)) _ID = "geoCoder" + GMapHelper.GUniqueID;
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        /// <summary>
        /// Not cached. Each read advances the shared counter, so two reads return different ids
        /// such as q_subgurim_5_ and q_subgurim_6_.
        /// </summary>
        public string ID_Button
        {
            get { return "q_" + GMapHelper.GUniqueID; }
        }
        #endregion

        public bool showErrorCode
        {
            get { return _showErrorCode; }
            set { _showErrorCode = value; }
        }
        private bool _showErrorCode;

        public string errorText
        {
            get { return _errorText; }
            set { _errorText = value; }
        }
        private string _buttonText = "OK";
        private string _errorText = ":(";
        private string _infoText = "GeoCode";
        private bool _openedOnLoad = true;


        public enum ShowEnum
        {
            icon,
            infowindow,
            mapBlowUp
        }

        public ShowEnum show
        {
            get { return _show; }
            set { _show = value; }
        }
        /// <summary>
        /// Results default to an info window.
        /// </summary>
        private ShowEnum _show = ShowEnum.infowindow;
        
        public bool openedOnLoad
        {
            get { return _openedOnLoad; }
            set { _openedOnLoad = value; }
        }

        public string buttonText
        {
            get { return _buttonText; }
            set { _buttonText = value; }
        }

        public string infoText
        {
            get { return _infoText; }
            set { _infoText = value; }
        }

        public string baseCountryCode
        {
            get { return _baseCountryCode; }
            set { _baseCountryCode = value; }
        }
        private string _baseCountryCode;

        public GLatLngBounds viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }
        private GLatLngBounds _viewport;

        string _ID = string.Empty;

        #region Constructors
        public GeoCoding()
        {

        }

        /// <summary>
        /// Every other constructor chains here, so show is set first in all of them.
        /// </summary>
        public GeoCoding(ShowEnum show)
        {
            this.show = show;
        }

        public GeoCoding(ShowEnum show, bool openedOnLoad) : this(show)
        {
            this.openedOnLoad = openedOnLoad;
        }

        public GeoCoding(ShowEnum show, string errorText) : this(show)
        {
            this.errorText = errorText;
        }

        public GeoCoding(ShowEnum show, string infoText, string buttonText) : this(show)
        {
            this.infoText = infoText;
            this.buttonText = buttonText;
        }

        /// <summary>
        /// Sets errorText after the three-argument constructor has set show, infoText and
        /// buttonText. The five-argument form adds openedOnLoad on top of this.
        /// </summary>
        public GeoCoding(ShowEnum show, string errorText, string infoText, string buttonText) :this(show, infoText, buttonText)
        {
            this.errorText = errorText;
        }

        public GeoCoding(ShowEnum show, string errorText, string infoText, string buttonText, bool openedOnLoad) : this(show, errorText, infoText, buttonText)
        {
            this.openedOnLoad = openedOnLoad;
        }
        #endregion

        /// <summary>
        /// Each setting is emitted only when present: a non-empty baseCountryCode and a non-null
        /// viewport. With source gc and code es the result is gc.setBaseCountryCode('es'); with
        /// neither set it is an empty string. The viewport is written through its own ToString.
        /// </summary>
        internal string GetOptions(string source)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(baseCountryCode))
            {
                sb.AppendFormat("{0}.setBaseCountryCode('{1}');", source, baseCountryCode);
            }

            if (viewport != null)
            {
                sb.AppendFormat("{0}.setViewport({1});", source, viewport);
            }

            return sb.ToString();
        }

    }
}

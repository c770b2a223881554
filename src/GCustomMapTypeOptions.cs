/*
 * Holds optional settings for a custom map type and renders them through JSONCollection in
 * ToString. Each numeric option starts at -1 and each string at null. ToString pairs every option
 * with a flag that is true only once the option has a real value, so callers set just the
 * properties they need before asking for the text.
 */
using System;
using Subgurim.Helpers;
namespace Subgurim.Controles
{
    [Serializable()]
    public class GCustomMapTypeOptions
    {


        private string _shortName;
        private string _urlArg;
        /// <summary>
        /// -1 marks an unset number. ToString's flags test for a value of zero or more, so 0 counts
        /// as set and any negative value counts as unset.
        /// </summary>
        private int _maxResolution = -1;
        private int _minResolution = -1;
        private int _tileSize = -1;
        private string _textColor;
        private string _linkColor;
        private string _errorMessage;
        private string _alt;
        private int _radius = -1;


        public string shortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        public string urlArg
        {
            get { return _urlArg; }
            set { _urlArg = value; }
        }

        public int maxResolution
        {
            get { return _maxResolution; }
            set { _maxResolution = value; }
        }

        public int minResolution
        {
            get { return _minResolution; }
            set { _minResolution = value; }
        }

        public int tileSize
        {
            get { return _tileSize; }
            set { _tileSize = value; }
        }

        public string textColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        public string linkColor
        {
            get { return _linkColor; }
            set { _linkColor = value; }
        }

        public string errorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public string alt
        {
            get { return _alt; }
            set { _alt = value; }
        }

        public int radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public override string ToString()
        {
            // A fresh collection is built on each call, so the text always reflects the property
            // values at that moment.
            JSONCollection js = new JSONCollection();
            // String options pass typeof(string) and are flagged only when they are neither null
            // nor empty, so assigning "" behaves the same as never assigning.
            js.Add("shortName", this.shortName, !string.IsNullOrEmpty(this.shortName), typeof(string));
            js.Add("urlArg", this.urlArg, !string.IsNullOrEmpty(this.urlArg), typeof(string));
            // Example: maxResolution left at -1 gives the flag false, while 0 or 17 gives true.
            js.Add("maxResolution", this.maxResolution, this.maxResolution >= 0);
            js.Add("minResolution", this.minResolution, this.minResolution >= 0);
            js.Add("tileSize", this.tileSize, this.tileSize >= 0);
            js.Add("textColor", this.textColor, !string.IsNullOrEmpty(this.textColor), typeof(string));
            js.Add("linkColor", this.linkColor, !string.IsNullOrEmpty(this.linkColor), typeof(string));
            js.Add("errorMessage", this.errorMessage, !string.IsNullOrEmpty(this.errorMessage), typeof(string));
            js.Add("alt", this.alt, !string.IsNullOrEmpty(this.alt), typeof(string));
            js.Add("radius", this.radius, this.radius >= 0);
            return js.ToString();
        }

    }
}

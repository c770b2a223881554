using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GCopyright.
    /// </summary>
    [Serializable]
    public class GCopyright
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private GLatLngBounds _bounds;
        public GLatLngBounds bounds
        {
            get { return this._bounds; }
            set { this._bounds = value; }
        }

        private int _minZoom;
        public int minZoom
        {
            get { return this._minZoom; }
            // Negative zoom levels are stored as 0, so -3 becomes 0 while 5 stays 5.
            set { this._minZoom = (value < 0 ? 0 : value); }
        }

        private string _text;
        public string text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public GCopyright(string ID, GLatLngBounds bounds, int minZoom, string text)
        {
            this.ID = ID;
            this.bounds = bounds;
            this.minZoom = minZoom;
            this.text = text;
        }

        /// <summary>
        /// Example: ID "c1", minZoom 4 and text "Tiles" give new GCopyright('c1', &lt;bounds
        /// text&gt;, 4, 'Tiles'). The bounds are written through their own ToString.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format("new GCopyright('{0}', {1}, {2}, '{3}')",
                              ID, bounds, minZoom, text);
        }
    }
}

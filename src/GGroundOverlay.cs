/*
 * Describes an image stretched over a rectangle of the map and writes the script line that adds it
 * to a given map. Both imageUrl and bounds must be set before ToString, because the default
 * constructor leaves them null.
 */
using System;
using System.Text;

namespace Subgurim.Controles
{
    //http://code.google.com/apis/maps/documentation/projection.html
    [Serializable]
    public class GGroundOverlay
    {
        private GLatLngBounds _bounds;
        private string _imageUrl;

        public string imageUrl
        {
            get { return this._imageUrl; }
            set { this._imageUrl = value; }
        }

        public GLatLngBounds bounds
        {
            get { return this._bounds; }
            set { this._bounds = value; }
        }

        public GGroundOverlay()
        {

        }

        public GGroundOverlay(string imageUrl, GLatLngBounds bounds)
        {
            this.imageUrl = imageUrl;
            this.bounds = bounds;
        }

        /// <summary>
        /// For source "map" the result is map.addOverlay(new GGroundOverlay('&lt;url&gt;',
        /// &lt;bounds text&gt;)); a null bounds throws NullReferenceException here.
        /// </summary>
        public string ToString(string source)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}.addOverlay(new GGroundOverlay('{1}', {2}));",
                                 source, imageUrl, bounds.ToString());
            return sb.ToString();
        }
    }
}

/*
 * Stores a panorama's yaw, pitch and zoom, clamping each value on assignment, and renders the ones
 * that have been set as a JSON object.
 */
using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// Encapsulate the Panorama Point Of View 
    /// </summary>
    [Serializable]
    public class GPov
    {
        private int _yaw = -1;
        /// <summary>
        /// int.MinValue marks pitch as unset, since any assigned value is clamped into -90 to 90
        /// and then passes the pitch &gt;= -90 check.
        /// </summary>
        private int _pitch = int.MinValue;
        private int _zoom = -1;

        public GPov() { }

        public GPov(int yaw, int pitch, int zoom)
            : this()
        {
            this.yaw = yaw;
            this.pitch = pitch;
            this.zoom = zoom;
        }

        public int yaw
        {
            get { return _yaw; }
            // Yaw above 360 becomes 360 and below 0 becomes 0, so the initial -1 is the only
            // negative yaw and means unset.
            set { _yaw = value > 360 ? 360 : value < 0 ? 0 : value; }
        }
        public int pitch
        {
            get { return _pitch; }
            set { _pitch = value > 90 ? 90 : value < -90 ? -90 : value; }
        }
        public int zoom
        {
            get { return _zoom; }
            set { _zoom = value < 0 ? 0 : value; }
        }

        public override string ToString()
        {
            Helpers.JSONCollection col = new Helpers.JSONCollection(false);
            col.Add("yaw", yaw, (yaw >= 0));
            col.Add("pitch", pitch, (pitch >= -90));
            col.Add("zoom", zoom, (zoom >= 0));
            return col.ToString();
        }
    }
}

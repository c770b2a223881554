/*
 * Wraps a zoom level count and renders it as a JavaScript constructor call.
 */
using System;
namespace Subgurim.Controles
{
    [Serializable()]
    public class GMercatorProjection
    {
        private int _zoomLevels = 18;

        public int zoomLevels
        {
            get { return _zoomLevels; }
            set { _zoomLevels = value; }
        }

        public GMercatorProjection()
        {
        }

        public GMercatorProjection(int zoomLevels)
        {
            this.zoomLevels = zoomLevels;
        }

        public override string ToString()
        {
            // Example: the default of 18 renders as new GMercatorProjection(18), and any int is
            // inserted as given.
            return string.Format("new GMercatorProjection({0})", this.zoomLevels);
        }

    }
}

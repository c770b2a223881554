/*
 * A pair of x and y coordinates with value equality and a culture-fixed text form.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GPoint
    {
        private double _x;
        private double _y;

        public GPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double x { get { return _x; } set { _x = value; } }
        public double y { get { return _y; } set { _y = value; } }

        public override string ToString()
        {
            // Both coordinates are formatted with GMapHelper.UsCulture rather than the thread's
            // culture and joined with a comma.
            return x.ToString(GMapHelper.UsCulture) + "," + y.ToString(GMapHelper.UsCulture);
        }

        public override bool Equals(object obj)
        {
            GPoint gp = obj as GPoint;
            // False for null or for any object that is not a GPoint; y is compared only after x
            // has matched.
            bool equals = gp != null && x.Equals(gp.x);
            if (equals)
            {
                equals = y.Equals(gp.y);
            }
            return equals;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode();
        }
    }
}

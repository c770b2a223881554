/*
 * Extends GPoint with a unit for each axis and renders itself as a script constructor call for a
 * client GScreenPoint.
 */
using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// Encapsulates a GPoint along with the unit of measuring for x and y
    /// </summary>
    [Serializable]
    public class GScreenPoint : GPoint
    {
        private unitEnum _xunits;
        private unitEnum _yunits;

        public unitEnum xunits { get { return _xunits; } set { _xunits = value; } }
        public unitEnum yunits { get { return _yunits; } set { _yunits = value; } }

        public GScreenPoint(double x, double y)
            : base(x, y)
        { }

        public GScreenPoint(double x, double y, unitEnum xunits, unitEnum yunits)
            : base(x, y)
        {
            this.xunits = xunits;
            this.yunits = yunits;
        }

        public override string ToString()
        {
            Helpers.MethodAttributesCollection collection = new Subgurim.Helpers.MethodAttributesCollection();
            collection.Add(x, (typeof(double)));
            collection.Add(y, (typeof(double)));
            // x and y are always added, while each unit carries a condition that is false for
            // unitEnum.none; the collection's text supplies the argument list written after new
            // GScreenPoint.
            collection.Add(xunits, xunits != unitEnum.none, typeof(string));
            collection.Add(yunits, yunits != unitEnum.none, typeof(string));

            return string.Format("new GScreenPoint{0}", collection);
        }
    }
}

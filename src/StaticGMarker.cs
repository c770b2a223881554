/*
 * Describes one marker for a static map image and formats it as a compact marker string. The point
 * comes first, then size, colour and label letter run together, with defaults left out.
 */
using System;
using System.Web.UI;

namespace Subgurim.Controles
{
    [Serializable]
    public class StaticGMarker
    {
        private GLatLng _point;
        private SizeEnum _size = SizeEnum.normal;
        private ColorEnum _color;
        
        public enum SizeEnum { tiny, small, mid, normal }
        public enum ColorEnum { none, black, brown, green, purple, yellow, blue, gray, orange, red, white }

        /// <summary>
        /// Defaults to a space, which the trim in ToString removes when nothing follows it.
        /// </summary>
        private char _alpha_character = ' ';

        public GLatLng point { get { return _point; } set { _point = value; } }

        public SizeEnum size { get { return _size; } set { _size = value; } }

        public ColorEnum color { get { return _color; } set { _color = value; } }

        public char alpha_character { get { return _alpha_character; } set { _alpha_character = value; } }
        
        public StaticGMarker()
        {
        }

        public StaticGMarker(GLatLng point)
        {
            this.point = point;
        }

        public StaticGMarker(GLatLng point, SizeEnum size, ColorEnum color)
            : this(point)
        {
            this.size = size;
            this.color = color;
        }

        public StaticGMarker(GLatLng point, SizeEnum size, ColorEnum color, char alpha_character)
            : this(point, size, color)
        {
            this.alpha_character = alpha_character;
        }

        public override string ToString()
        {
            // Normal size writes nothing, an unset colour becomes orange, and the letter is added
            // only for mid and normal, the two largest sizes. For example, mid, red and 'A' give
            // "<point>,midreda", while all defaults give "<point>,orange" plus a trailing space
            // that is trimmed.
            string result = string.Format("{0},{1}{2}{3}", point,
                                          size != SizeEnum.normal ? size.ToString() : string.Empty,
                                          color != ColorEnum.none ? color : ColorEnum.orange,
                                          (size >= SizeEnum.mid ? Convert.ToString(alpha_character).ToLower() : string.Empty));
            result = result.Trim();
            // With a null point the string would start with a comma. This strip removes it,
            // leaving for example just "orange".
            result = result.Trim(',');
            return result;
        }
    }
}

using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// This is the main class to deal with the different positions a control can adopt in Google Maps API for ASP.NET
    /// </summary>
    [Serializable]
    public class GControlPosition
    {
        private string _where;
        private static readonly string[] a_position ={
            "G_ANCHOR_TOP_RIGHT",
            "G_ANCHOR_TOP_LEFT",
            "G_ANCHOR_BOTTOM_RIGHT",
            "G_ANCHOR_BOTTOM_LEFT"
        };
        private GSize _size = new GSize();

        public GSize size { get { return _size; } set { _size = value; } }
        internal string where { get { return _where; } set { _where = value; } }

        /// <summary>
        /// Enum position constants
        /// </summary>
        public enum position
        {
            Top_Right, Top_Left, Bottom_Right, Bottom_Left
        }

        public GControlPosition()
        { }

        public GControlPosition(position where)
        {
            this.where = GetPosition(where);
        }

        public GControlPosition(position where, GSize size)
        {
            this.where = GetPosition(where);
            this.size = size;
        }

        private static string GetPosition(position posicion)
        {
            return a_position[(int)posicion];
        }
    }
}

/*
 * Maps the single sky map type between its enum, its script constant name and a short string code.
 * defaultType names the whole set.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
	public class GSkyMapType 
    {
        public static readonly string defaultType = "G_SKY_MAP_TYPES";
        public enum GTypes { Sky_Visible }

		private static readonly string[] maptypes = { "G_SKY_VISIBLE_MAP" };

        public GSkyMapType()
		{
		}

		internal static string getType(GTypes tipo)
		{
			// The enum value is used as the array index, so the array must list the names in enum
			// order.
			return maptypes[(int)tipo];
		}

        internal struct GTypesString
        {
            public const string Sky_Visible = "";
        }

        internal static GTypes getType(string event_MapType)
        {
            event_MapType = event_MapType.ToLower();
            // Every input, matched or not, yields Sky_Visible, because there is only one member to
            // return.
            GTypes ret = GTypes.Sky_Visible;

            switch (event_MapType)
            {
                case GTypesString.Sky_Visible:
                    ret = GTypes.Sky_Visible;
                    break;
            }

            return ret;
        }
	}
}

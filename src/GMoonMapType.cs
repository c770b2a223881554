/*
 * Translates moon map types between their enum, the script constant for each, and the two-letter
 * codes "me" and "mv". defaultType names the whole set.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
	public class GMoonMapType 
    {
        public static readonly string defaultType = "G_MOON_MAP_TYPES";
        public enum GTypes { Moon_Elevation, Moon_Visible }

		private static readonly string[] maptypes = { "G_MOON_ELEVATION_MAP", "G_MOON_VISIBLE_MAP" };

        public GMoonMapType()
		{
		}

		internal static string getType(GTypes tipo)
		{
			// Looks up by enum value: Moon_Elevation (0) gives "G_MOON_ELEVATION_MAP" and
			// Moon_Visible (1) gives "G_MOON_VISIBLE_MAP". The array order must follow the enum.
			return maptypes[(int)tipo];
		}

        internal struct GTypesString
        {
            public const string Moon_Elevation = "me";
            public const string Moon_Visible = "mv";
        }

        internal static GTypes getType(string event_MapType)
        {
            // The input is lower-cased first, so "MV" also matches. Any unknown code falls back to
            // Moon_Elevation.
            event_MapType = event_MapType.ToLower();
            GTypes ret = GTypes.Moon_Elevation;

            switch (event_MapType)
            {
                case GTypesString.Moon_Elevation:
                    ret = GTypes.Moon_Elevation;
                    break;

                case GTypesString.Moon_Visible:
                    ret = GTypes.Moon_Visible;
                    break;
            }

            return ret;
        }
	}
}

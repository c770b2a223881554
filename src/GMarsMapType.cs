/*
 * Translates between the Mars map type enum, the script constant names and the short codes "me",
 * "mv" and "mi". The enum-to-name overload indexes maptypes by the enum's integer value, so the
 * array order must follow the enum numbering. The string-to-enum overload lowercases the code and
 * matches it against the GTypesString constants. Any code it does not recognise falls back to
 * Mars_Infrared.
 */
using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GMarsMapType.
    /// </summary>
    [Serializable]
    public class GMarsMapType
    {
        //from enum to string for a default type
        public static readonly string defaultType = "G_MARS_MAP_TYPES";
        //string for each one of the basic maptypes from enum; the order is how they're ordered at the enum
        private static readonly string[] maptypes = new string[] { "G_MARS_ELEVATION_MAP", "G_MARS_VISIBLE_MAP", "G_MARS_INFRARED_MAP" };

        /// <summary>
        /// Return the type for the enum type
        /// </summary>
        /// <param name="tipo">MarsMapTypes enum type</param>
        /// <returns>String format of the type</returns>
        internal static string getType(GTypes tipo)
        {
            // The enum value is used directly as the index, so Mars_Visible (1) gives
            // "G_MARS_VISIBLE_MAP". An integer cast to GTypes outside 0–2 throws
            // IndexOutOfRangeException.
            return maptypes[(int)tipo];
        }

        /// <summary>
        /// Return the enum type for the String type
        /// </summary>
        /// <param name="event_MapType">String type</param>
        /// <returns>MarsMapTypes enum type</returns>
        internal static GTypes getType(string event_MapType)
        {
            // Lowercasing lets "MV" match "mv". A null argument throws NullReferenceException
            // here.
            event_MapType = event_MapType.ToLower();

            // This default is the result for any code not listed below. For example, "xx" returns
            // Mars_Infrared.
            GTypes gtype = GTypes.Mars_Infrared;

            switch (event_MapType)
            {

                case GTypesString.Mars_Elevation:
                    gtype = GTypes.Mars_Elevation;
                    break;
                case GTypesString.Mars_Visible:
                    gtype = GTypes.Mars_Visible;
                    break;
                case GTypesString.Mars_Infrared:
                    gtype = GTypes.Mars_Infrared;
                    break;
            }

            return gtype;
        }

        /// <summary>
        /// The explicit values 0–2 are the positions in maptypes, so reordering or inserting
        /// members requires the same change to that array.
        /// </summary>
        public enum GTypes
        {
            Mars_Elevation = 0,
            Mars_Visible = 1,
            Mars_Infrared = 2
        }

        /// <summary>
        /// This is done to avoid using the strings mannually in order to reduce mistakes. Why the switch doesn't allow enums?
        /// </summary>
        internal struct GTypesString
        {
            /// <summary>
            /// These are const so they can serve as case labels, which must be compile-time
            /// constant strings; the codes are lowercase because the input is lowercased before
            /// matching.
            /// </summary>
            public const string Mars_Elevation = "me";
            public const string Mars_Visible = "mv";
            public const string Mars_Infrared = "mi";
        }
    }
}

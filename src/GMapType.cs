using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// This is the main class to deal with the various Map Types allowed in Google Maps API for ASP.NET
    /// </summary>
    [Serializable]
    public class GMapType
    {
        public static readonly string defaultType = "G_DEFAULT_MAP_TYPES";

        private static readonly string[] maptypes ={
            "G_NORMAL_MAP",
            "G_SATELLITE_MAP",
            "G_HYBRID_MAP",
            "G_PHYSICAL_MAP"
        };

        /// <summary>
        /// Enum types int
        /// </summary>
        public enum GTypes : int
        {
            Normal = 0,
            Satellite = 1,
            Hybrid = 2,
            Physical = 3
        }

        /// <summary>
        /// Enum types string
        /// </summary>
        internal struct GTypesString
        {
            public const string Hybrid = "h";
            public const string Normal = "n";
            public const string Satellite = "k";
            public const string Physical = "p";
        }

        /// <summary>
        /// To get de value of a variable type GTypes
        /// </summary>
        internal static string getType(GTypes tipo)
        {
            return maptypes[(int)tipo];
        }

        /// <summary>
        /// To store the corresponding GType to the string
        /// </summary>
        internal static GTypes getType(string event_MapType)
        {
            event_MapType = event_MapType.ToLower();
            GTypes t = GTypes.Normal;
            switch (event_MapType)
            {
                case GTypesString.Hybrid:
                    t = GTypes.Hybrid;
                    break;
                case GTypesString.Normal:
                    t = GTypes.Normal;
                    break;
                case GTypesString.Satellite:
                    t = GTypes.Satellite;
                    break;
                case GTypesString.Physical:
                    t = GTypes.Physical;
                    break;
            }
            return t;
        }
    }
}

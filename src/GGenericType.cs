using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// This is the superclass to deal with the various Map Types allowed in Google Maps API for ASP.NET
    /// </summary>
    class GGenericType
    {
        public static string defaultType(Type mapClass)
        {
            string type = string.Empty;
            if (mapClass == typeof(GMap))
            {
                type = Controles.GMapType.defaultType;
            }
            else if (mapClass == typeof(GMoonMap))
            {
                type = Controles.GMoonMapType.defaultType;
            }
            else if (mapClass == typeof(GSkyMap))
            {
                type = Controles.GSkyMapType.defaultType;
            }
            else if (mapClass == typeof(GMarsMap))
            {
                type = Controles.GMarsMapType.defaultType;
            }
            else if (mapClass == typeof(GEarthMap))
            {
                type = Controles.GEarthMapType.defaultType;
            }
            return type;
        }

        /// <summary>
        /// Gets GMAP value from mapType
        /// </summary>
        internal static string getType(Type mapClass, int mapType)
        {
            string NMAP = string.Empty;
            if (mapClass == typeof(GMap))
            {
                NMAP = GMapType.getType((GMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GMoonMap))
            {
                NMAP = GMoonMapType.getType((GMoonMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GSkyMap))
            {
                NMAP = GSkyMapType.getType((GSkyMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GMarsMap))
            {
                NMAP = GMarsMapType.getType((GMarsMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GEarthMap))
            {
                NMAP = GEarthMapType.getType((GEarthMapType.GTypes)mapType);
            }
            return NMAP;
        }

        /// <summary>
        /// GETS mapType value from GMAP FILE
        /// </summary>
        internal static object getType(Type mapClass, string mapType)
        {
            object NMAP = string.Empty;
            if (mapClass == typeof(GMap))
            {
                NMAP = GMapType.getType(mapType);
            }
            else if (mapClass == typeof(GMoonMap))
            {
                NMAP = GMoonMapType.getType(mapType);
            }
            else if (mapClass == typeof(GSkyMap))
            {
                NMAP = GSkyMapType.getType(mapType);
            }
            else if (mapClass == typeof(GMarsMap))
            {
                NMAP = GMarsMapType.getType(mapType);
            }
            else if (mapClass == typeof(GEarthMap))
            {
                NMAP = GEarthMapType.getType(mapType);
            }
            return NMAP;
        }
    }
}

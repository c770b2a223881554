/*
 * Routes map-type lookups to the helper class that matches a map control's class, so a caller
 * holding only a Type can get the default type name, the script constant for an enum value, or the
 * enum value for a short code. Each method compares mapClass by exact Type equality, so a GMarsMap
 * or GSkyMap reaches its own branch even though both derive from GMap. A class outside the five
 * listed falls through every branch and gets string.Empty.
 */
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
            // mapType is the integer value of the chosen class's own GTypes enum and is cast to
            // that enum before the lookup, so the same number can name different types for
            // different map classes.
            string name = string.Empty;
            if (mapClass == typeof(GMap))
            {
                name = GMapType.getType((GMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GMoonMap))
            {
                name = GMoonMapType.getType((GMoonMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GSkyMap))
            {
                name = GSkyMapType.getType((GSkyMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GMarsMap))
            {
                name = GMarsMapType.getType((GMarsMapType.GTypes)mapType);
            }
            else if (mapClass == typeof(GEarthMap))
            {
                name = GEarthMapType.getType((GEarthMapType.GTypes)mapType);
            }
            return name;
        }

        /// <summary>
        /// GETS mapType value from GMAP FILE
        /// </summary>
        internal static object getType(Type mapClass, string mapType)
        {
            // Declared as object because each branch returns a different enum type, boxed; callers
            // must unbox to the enum of the class they passed, and an unmatched class returns the
            // boxed empty string.
            object type = string.Empty;
            if (mapClass == typeof(GMap))
            {
                type = GMapType.getType(mapType);
            }
            else if (mapClass == typeof(GMoonMap))
            {
                type = GMoonMapType.getType(mapType);
            }
            else if (mapClass == typeof(GSkyMap))
            {
                type = GSkyMapType.getType(mapType);
            }
            else if (mapClass == typeof(GMarsMap))
            {
                type = GMarsMapType.getType(mapType);
            }
            else if (mapClass == typeof(GEarthMap))
            {
                type = GEarthMapType.getType(mapType);
            }
            return type;
        }
    }
}

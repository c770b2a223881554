/*
 * Converts between the GTypes enum and the script constant name for the 3D earth map type, which
 * has a single member, Satellite3D.
 */
using System;

namespace Subgurim.Controles;
[Serializable()]
public class GEarthMapType
{
    public enum GTypes
    {
        Satellite3D = 0
    }

    internal struct GTypesString
    {
        public const string Satellite3D = "G_SATELLITE_3D_MAP";
    }

    public static readonly string defaultType = "[" + GTypesString.Satellite3D + "]";

    #region "métodos"

    private static readonly string[] maptypes = { GTypesString.Satellite3D };

    internal static string getType(GTypes tipo)
    {
        // The enum value is used as an index into maptypes, so the array order must match the
        // enum's numbering.
        return maptypes[(int)tipo];
    }

    internal static GTypes getType(string event_MapType)
    {
        // Every input returns Satellite3D, which is both the starting value and the only member. A
        // null argument fails at ToLower.
        event_MapType = event_MapType.ToLower();
        GTypes GtipoMapa = GTypes.Satellite3D;
        switch (event_MapType)
        {
            case GTypesString.Satellite3D:
                GtipoMapa = GTypes.Satellite3D;
                break;
        }
        return GtipoMapa;
    }
    #endregion
}

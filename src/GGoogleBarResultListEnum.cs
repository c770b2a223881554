/*
 * Result list modes; none comes first, so it is the default value.
 */
namespace Subgurim.Controles
{
    public enum GGoogleBarResultListEnum
    {
        none,
        inline,
        supress
    }
}

/*
 * Link target choices; none comes first, so it is the default value.
 */
namespace Subgurim.Controles
{
    public enum GGoogleBarLinkTargetEnum
    {
        none,
        _blank,
        _parent,
        _self,
        _top
    }
}

/*
 * Unit choices; none comes first, so it is the default value.
 */
namespace Subgurim.Controles
{
    public enum unitEnum
    {
        none,
        pixels,
        fraction
    }
}

/*
 * Cursor choices; Default is capitalized because default is a C# keyword.
 */
namespace Subgurim.Controles
{
    public enum cursor
    {
        none,
        auto,
        crosshair,
        Default,
        pointer,
        hand,
        wait,
        text,
        help,
        move
    }
}

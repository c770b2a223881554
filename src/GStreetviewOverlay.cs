/*
 * ToString returns one fixed statement, keeping the [[[MAP]]] token literally.
 */
using System;
namespace Subgurim.Controles
{
    [Serializable()]
    public class GStreetviewOverlay
    {
        public override string ToString()
        {
            return "[[[MAP]]].addOverlay(new GStreetviewOverlay());";
        }
    }
}

/*
 * Describes one map movement and renders it in one of two forms: as a script statement for a map,
 * or as a comma-separated tuple for a timed transition. ToString(source) picks panTo with the goTo
 * point, then panTo with a script expression, then panDirection with the x and y deltas, in that
 * order of priority. ToString(int) writes "lat,lng,time,1" or "x,y,time,0". The trailing flag
 * tells the reader of the tuple whether the first two numbers are coordinates or deltas.
 */
using System;
using System.Web.UI;
using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GMove.
    /// </summary>
    /// 

    [Serializable]
    public class GMove
    {
        private int _deltaMiliseconds;
        private GLatLng _goTo;
        private string _javascript_goTo = string.Empty;
        private int _x;
        private int _y;

        public int deltaMiliseconds { get { return this._deltaMiliseconds; } set { this._deltaMiliseconds = value; } }

        public GLatLng goTo { get { return this._goTo; } set { this._goTo = value; } }
        public string javascript_goTo { get { return this._javascript_goTo; } set { this._javascript_goTo = value; } }
        public int delta_x { get { return this._x; } set { this._x = value; } }
        public int delta_y { get { return this._y; } set { this._y = value; } }

        ////////////

        public GMove()
        {

        }
        public GMove(GLatLng goTo)
        {
            this.goTo = goTo;
        }
        public GMove(int deltaMiliseconds, GLatLng goTo)
            : this(goTo)
        {
            this.deltaMiliseconds = deltaMiliseconds;
        }
        /// <summary>
        /// This constructor leaves goTo null and javascript_goTo empty, so both ToString overloads
        /// fall through to the delta branch.
        /// </summary>
        public GMove(int deltaMiliseconds, int x, int y)
        {
            this.deltaMiliseconds = deltaMiliseconds;
            this.delta_x = x;
            this.delta_y = y;
        }
        

        /// <summary>
        /// Move a map
        /// <br/>If goTo has a value, lat/lng are used to move the map.
        /// <br/>If not, x and y are used.
        /// <br/><br/>
        /// <b>x/y is tecnically wrong right now. It should be binded with an specific GZoom group.</b>
        /// </summary>
        /// <param name="source">Map ID</param>
        /// <returns>Javascript sentence that moves the Map</returns>
        public string ToString(string source)
        {
            // goTo takes priority, so javascript_goTo is ignored whenever a point is set.
            if (goTo != null)
            {
                // UsCulture makes the coordinates use a period as the decimal separator whatever
                // the server culture is.
                return string.Format(GMapHelper.UsCulture, "{0}.panTo({1});", source, goTo.ToString("new"));
            }
            else if (!string.IsNullOrEmpty(javascript_goTo)){
                return string.Format(GMapHelper.UsCulture, "{0}.panTo({1});", source, javascript_goTo);
            }
            else
            {
                // The last resort when neither target is set. With delta_x 1 and delta_y 0 on map
                // "m", this gives "m.panDirection(1, 0);".
                return string.Format("{0}.panDirection({1}, {2});", source, delta_x, delta_y);
            }
        }

        /// <summary>
        /// Returns the coordinate to center in order to create the transition. This should be in a normal zoomed level so that is possible to see the transition.
        /// </summary>
        /// <param name="timeAux">Time frame to create the middle point</param>
        /// <returns>String with x, y, timeAux and whether is a lat/lng movement</returns>
        public string ToString(int timeAux)
        {
            if (goTo != null)
            {
                // Only goTo is checked here; javascript_goTo is not consulted. With lat 40.4, lng
                // -3.7 and timeAux 500, the result is "40.4,-3.7,500,1".
                return string.Format(GMapHelper.UsCulture, "{0},{1},{2},1", goTo.lat, goTo.lng, timeAux);
            }
            else
            {
                // When goTo is null the deltas are written instead, with flag 0; for example,
                // deltas 1 and -1 at time 200 give "1,-1,200,0".
                return string.Format(GMapHelper.UsCulture, "{0},{1},{2},0", delta_x, delta_y, timeAux);
            }
        }
    }
}

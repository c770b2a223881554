/*
 * Renders a call to a page script function named "viaje_" plus the map identifier, which moves
 * from one point to another at a speed in km/h. The start delay builds up through a ref counter,
 * so rendering several travels in turn gives each a delay equal to its own delta plus those of all
 * earlier travels.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles {
	/// <summary>
	/// Description of GTravel.
	/// </summary>
    /// 

    [Serializable]
    public class GTravel
    {

        private GLatLng _from = new GLatLng();
        private int _kphSpeed = -1;
        private GLatLng _to = new GLatLng();
        private int _delta;

        public GLatLng from { get { return this._from; } set { this._from = value; } }
        public GLatLng to { get { return this._to; } set { this._to = value; } }
        public int kphSpeed { get { return this._kphSpeed; } set { this._kphSpeed = value; } }
        public int delta { get { return this._delta; } set { this._delta = value; } }


        #region constructors
        public GTravel(GLatLng from, GLatLng to, int kphSpeed)
        {
            this.from = from;
            this.to = to;
            this.kphSpeed = kphSpeed;
        }
        public GTravel(GLatLng from, GLatLng to, int kphSpeed, int delta)
            : this(from, to, kphSpeed)
        {
            this.delta = delta;
        }

        #endregion

        public string ToString(string source, ref int delay)
        {
            // The counter is increased before use and the caller keeps the new total. Starting
            // from 0 with deltas 1000 and 500, the calls get 1000 and then 1500.
            delay += this.delta;
            return String.Format("viaje_{0}({1}, {2}, {3}, {4});", source, this.from.ToString("new"), this.to.ToString("new"), this.kphSpeed, delay);
        }
    }
}

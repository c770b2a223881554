/*
 * Options for a Street View panorama, rendered as an argument list. ToString adds the location as
 * a constructor expression, and adds the point of view only when one is set.
 */
using System;
using Subgurim.Helpers;

namespace Subgurim.Controles
{
    [Serializable]
    public class GStreetviewPanoramaOptions
    {
        public GLatLng latlng
        {
            get
            {
                return _latlng;
            }
            set
            {
                _latlng = value;
            }
        }
        /// <summary>
        /// A fixed default location, used until a constructor or the setter replaces it.
        /// </summary>
        GLatLng _latlng = new GLatLng(45.511889, -122.675578);

        public GPov pov
        {
            get
            {
                return _pov;
            }
            set
            {
                _pov = value;
            }
        }
        GPov _pov;

        #region Constructors
        public GStreetviewPanoramaOptions()
        {

        }

        public GStreetviewPanoramaOptions(GLatLng latlng) : this()
        {
            this.latlng = latlng;
        }

        public GStreetviewPanoramaOptions(GPov pov) : this()
        {
            this.pov = pov;
        }

        /// <summary>
        /// Chains through the latlng constructor, which itself chains to the empty one, then sets
        /// pov.
        /// </summary>
        public GStreetviewPanoramaOptions(GLatLng latlng, GPov pov) : this(latlng)
        {
            this.pov = pov;
        }
        #endregion

        public override string ToString()
        {
            MethodAttributesCollection mac = new MethodAttributesCollection();

            mac.Add(latlng.ToString("new"));
            mac.Add(pov, (pov != null));

            return mac.ToString();
        }

    }
}

/*
 * Keeps a map's centre and zoom in ViewState so both survive postbacks, with defaults when nothing
 * is stored. The setCenter overloads write through these properties, and the bounds helper picks a
 * zoom level from the control's own size.
 */
using System.ComponentModel;

namespace Subgurim.Controles{
    public abstract class AdvancedBaseGMap : BaseGMap{
        protected const string CenterViewstateKey = "CenterViewstateKey";
        protected const string ZoomViewstateKey = "ZoomViewstateKey";

        [DefaultValue("")]
        [Bindable(false)]
        [Browsable(false)]
        public GLatLng GCenter{
            // Falls back to latitude 41, longitude -3.2 in the designer and when nothing is
            // stored, so this getter never returns null.
            get {
                if (DesignMode){
                    return new GLatLng(41, -3.2);
                }

                return (ViewState[CenterViewstateKey] != null) ? (GLatLng) ViewState[CenterViewstateKey] : new GLatLng(41, -3.2);
            }
            set { ViewState[CenterViewstateKey] = value; }
        }

        [Description("The map zoom")]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue(6)]
        [Bindable(true)]
        [TypeConverter(typeof (int))]
        public int GZoom{
            get { return (ViewState[ZoomViewstateKey] != null) ? (int) ViewState[ZoomViewstateKey] : 6; }
            set { ViewState[ZoomViewstateKey] = value; }
        }

        public void setCenter(GLatLng latlng){
            GCenter = latlng;
        }

        public void setCenter(GLatLng latlng, int zoom){
            GCenter = latlng;
            GZoom = zoom;
        }

        public int getBoundsZoomLevel(GLatLngBounds latlngBounds){
            // Passes only the numbers of Width and Height and drops their unit type, so the
            // default 500px by 300px arrives as 500 and 300.
            return latlngBounds.getBoundsZoomLevel(Width.Value, Height.Value);
        }
    }
}

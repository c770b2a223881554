/*
 * Wraps a GTileLayer and renders the layer's own script followed by an addOverlay call that adds
 * it to a map by the layer's ID. With no layer, only an empty string is minimized and returned.
 */
using System;
using System.Text;
using Subgurim.Web;

namespace Subgurim.Controles {
	/// <summary>
	/// Description of GTileLayerOverlay.
	/// </summary>
    /// 

    [Serializable]
    public class GTileLayerOverlay
    {
        private GTileLayer gTileLayer;

        public GTileLayer GTileLayer
        {
            get { return gTileLayer; }
            set { gTileLayer = value; }
        }

        public GTileLayerOverlay(GTileLayer GTileLayer)
        {
            this.GTileLayer = GTileLayer;
        }

        public string ToString(string source)
        {
            StringBuilder Sb = new StringBuilder();

            // Generate the GTileLayerOverlay object
            if (this.GTileLayer != null)
            {
                Sb.Append(this.GTileLayer.ToString());
                // The layer's script is emitted first, ahead of this statement, which refers to
                // the layer only by its ID.
                Sb.AppendFormat("{0}.addOverlay(new GTileLayerOverlay({1}));", source, this.GTileLayer.ID);
            }

            return GMapHelper.Minimize(Sb.ToString(), true);
        }
    }
}

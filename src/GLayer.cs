/*
 * Emits script that creates a layer from its layer id and adds it as an overlay to the given map
 * variable. The script variable name is generated on the first read of ID and then kept, so both
 * emitted statements refer to the same name.
 */
using System;
using System.Text;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
	public class GLayer
	{
		private string layerID;
		private string _ID = null;

        public string ID
        {
            get
            {
                // A null or empty id is replaced, so setting ID to "" still yields a generated
                // name.
                if (string.IsNullOrEmpty(_ID))
                {
                    _ID = "layer_" + GMapHelper.GUniqueID;
                }
                return _ID;
            }
            set { _ID = value; }
        }

        public string LayerID
        {
          get { return layerID; }
            set { layerID = value; }
        }

        public GLayer(string layerID)
        {
            LayerID = layerID;
        }

        public string ToString(string source)
        {
            var result = new System.Text.StringBuilder();
            result.AppendFormat("var {0} = new GLayer('{1}');", ID, LayerID);
            result.AppendFormat("{0}.addOverlay({1});", source, ID);

            return result.ToString();
        }
	}
}

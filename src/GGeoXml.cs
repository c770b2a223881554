/*
 * Generates script that loads a GeoXml overlay from a URL and adds it to the map whose script
 * identifier is passed in. ToString declares a variable named by ID, builds it with the URL inside
 * single quotes, calls addOverlay on the map, and then minimizes the text through GMapHelper.
 */
using System;
using Subgurim.Web;

namespace Subgurim.Controles {
	/// <summary>
	/// Description of GGeoXml.
	/// </summary>
    /// 

    [Serializable]
    public class GGeoXml
    {

        private string _ID;
        private string _url;


        public GGeoXml()
        {

        }

        public GGeoXml(string url)
        {
            this.Url = url;
        }
        
        public string ToString(string GMap_Id)
        {
            // Reading ID here triggers its one-time generation, so the declaration and the
            // addOverlay call use the same variable name.
            string html = string.Format(@"
                        var {2} = new GGeoXml('{1}');
                        {0}.addOverlay({2});
                ", GMap_Id, this.Url, this.ID);

            return GMapHelper.Minimize(html, false);
        }

        public string ID
        {
            get
            {
                // The ID is generated once on the first read; a later set to empty makes the next
                // read generate a new one.
                if (string.IsNullOrEmpty(this._ID))
                {
                    this._ID = "GGeoXml_" + GMapHelper.GUniqueID;
                }
                return this._ID;
            }
            set { this._ID = value; }
        }

        public string Url
        {
            get { return this._url; }
            set { this._url = value; }
        }
    }
}

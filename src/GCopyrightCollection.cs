using System;
using System.Collections.Generic;
using System.Text;
using Subgurim.Web;
using System.Web.UI;
using System.Xml.Serialization;
using System.Xml.Schema;
using Subgurim.Helpers;

namespace Subgurim.Controles
{
    [Serializable]
    public class GCopyrightCollection : List<GCopyright>
    {
        string copyrightPrefix;

        /// <summary>
        /// Built on first read as "GCopyrightCollection_" plus a GUniqueID value, then kept.
        /// Assigning null or empty makes the next read generate a fresh one.
        /// </summary>
        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(_ID)) _ID = "GCopyrightCollection_" + GMapHelper.GUniqueID;
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        string _ID = string.Empty;

        public string CopyrightPrefix
        {
            get { return copyrightPrefix; }
            set { copyrightPrefix = value; }
        }

        public GCopyrightCollection() { }

        public GCopyrightCollection(string CopyrightPrefix)
        {
            this.CopyrightPrefix = CopyrightPrefix;
        }
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();

            output.AppendFormat("var {0} = new GCopyrightCollection('{1}');", ID, CopyrightPrefix);

            foreach (GCopyright myCopyright in this)
            {
                output.AppendFormat("{0}.addCopyright({1});", ID, myCopyright);
            }

            return output.ToString();
        }
    }
}

/*
 * Describes a map-type control backed by an extra packed script. Every construction registers that
 * script resource under a fixed key, and ToString writes a constructor call whose JSON options
 * carry the two traffic flags.
 */
using System;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
	public class ExtMapTypeControl : IUtilityLibrary, IGControl
    {
		private bool _showTraffic;

		private bool _showTrafficKey;

		public string JavascriptFileKey
		{
			get { return "extmaptypecontrol_packed"; }
		}

		public bool showTraffic { get { return _showTraffic; } set { _showTraffic = value; } }

		public bool showTrafficKey { get { return _showTrafficKey; } set { _showTrafficKey = value; } }

		public ExtMapTypeControl()
        {
            AddJavascriptFileResource();
        }

		public ExtMapTypeControl(bool showTraffic, bool showTrafficKey)
			: this()
		{
			this.showTraffic = showTraffic;
			this.showTrafficKey = showTrafficKey;
		}

		public void AddJavascriptFileResource()
		{
			GMapHelper.AddJavascriptFileResource(JavascriptFileKey);
		}

		public override string ToString()
		{
			JSONCollection pCol = new JSONCollection(false);

			// Each flag is also its own include condition, so a false flag is left out of the
			// options rather than written as false.
			pCol.Add("showTraffic", showTraffic, showTraffic, typeof(bool));
			pCol.Add("showTrafficKey", showTrafficKey, showTrafficKey, typeof(bool));

			return string.Format("new ExtMapTypeControl({0})", pCol);
		}
	}
}

/*
 * Adds info-window text and an icon image to a coordinate pair, so one data-bound item can carry a
 * marker's position, its popup text and its icon together.
 */
using System.Web.UI;

namespace Subgurim.Controles
{
	public class DataSourceField:GLatLng
	{
		private string _gInfoWindowText;
		private string _gIconImage;

		public string gInfoWindowText { get { return _gInfoWindowText; } set { _gInfoWindowText = value; } }
		public string gIconImage { get { return _gIconImage; } set { _gIconImage = value; } }

		public DataSourceField()
		{
		}

		public DataSourceField(double lat, double lng)
			: base(lat, lng)
		{
		}

		public DataSourceField(double lat, double lng, string gInfoWindowText)
			: this(lat, lng)
		{
			this.gInfoWindowText = gInfoWindowText;
		}
	}
}

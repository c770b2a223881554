/*
 * Holds the size and colours for a generated marker icon and serialises them as a JSON object of
 * options. Colours are stored as "#RRGGBB" text and read back through a helper. Values that were
 * never set are left out of the output.
 */
using System;
using System.Drawing;
using System.Web.UI;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class MarkerIconOptions
	{
		#region campos

		/// <summary>
		/// -1 means unset. ToString omits only dimensions below zero, so a dimension of 0 is still
		/// written.
		/// </summary>
		private int _width = -1;
		private int _height = -1;

		private string _primaryColor;

		private string _cornerColor;

		private string _strokeColor;

		public int width { get { return _width; } set { _width = value; } }
		public int height { get { return _height; } set { _height = value; } }

	    public Color primaryColor
	    {
	        get { return GMapHelper.GetColorFromString(_primaryColor); }
	        // Alpha is dropped and each channel becomes two hex digits. For example,
	        // Color.FromArgb(128, 255, 0, 16) is stored as "#FF0010".
	        set { _primaryColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
	    }

	    public Color cornerColor
	    {
	        get { return GMapHelper.GetColorFromString(_cornerColor); }
	        // Stored the same way as primaryColor, as six hex digits without alpha.
	        set { _cornerColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
	    }

	    public Color strokeColor
	    {
	        get { return GMapHelper.GetColorFromString(_strokeColor); }
	        set { _strokeColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
	    }
		#endregion

		#region constructors

		public MarkerIconOptions()
		{
		}

		public MarkerIconOptions(int width, int height)
			: this()
		{
			this.width = width;
			this.height = height;
		}

		public MarkerIconOptions(int width, int height, Color primaryColor)
			: this(width, height)
		{
			this.primaryColor = primaryColor;
		}

		public MarkerIconOptions(int width, int height, Color primaryColor, Color cornerColor, Color strokeColor)
			: this(width, height, primaryColor)
		{
			this.cornerColor = cornerColor;
			this.strokeColor = strokeColor;
		}

		#endregion
		
		public override string ToString()
		{
			JSONCollection pCol = new JSONCollection(false);

			// The third argument is the include condition, so each dimension appears only when it
			// is zero or more.
			pCol.Add("width", width, width >= 0);
			pCol.Add("height", height, height >= 0);
			// Colours that were never assigned stay null and are skipped, so an options object
			// with no colours carries only the sizes that were set.
			pCol.Add("primaryColor", _primaryColor, !string.IsNullOrEmpty(_primaryColor), typeof(string));
			pCol.Add("cornerColor", _cornerColor, !string.IsNullOrEmpty(_cornerColor), typeof(string));
			pCol.Add("strokeColor", _strokeColor, !string.IsNullOrEmpty(_strokeColor), typeof(string));

			return pCol.ToString();
		}
	}
}

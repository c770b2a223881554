/*
 * Describes an image pinned to screen coordinates over a map and writes JavaScript that creates
 * it. The script creates a GScreenOverlay from the image, position, anchor and size in that order,
 * sets its id property to its own variable name, and adds it to the map named by source. The ID is
 * generated on first read and kept, so all three statements refer to the same variable.
 */
using System;
using System.Text;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
	/// <summary>
	/// GoogleMaps GScreenOverlay
	/// </summary>
	[Serializable]
	public class GScreenOverlay
	{
		/// <summary>
		/// Stays null until the ID getter first generates a name.
		/// </summary>
		private string _ID;
		private string _image = string.Empty;

		/// <summary>
		/// These zero defaults are replaced by the only constructor, which assigns all four values.
		/// </summary>
		private GScreenPoint _position = new GScreenPoint(0, 0);
		private GScreenPoint _anchor = new GScreenPoint(0, 0);
		private GScreenSize _size = new GScreenSize(0, 0);

		#region Constructor

		public GScreenOverlay(string image, GScreenPoint position, GScreenPoint anchor, GScreenSize size)
		{
			this.image = image;
			this.position = position;
			this.anchor = anchor;
			this.size = size;
		}

		#endregion

		#region Properties

		public string ID
		{
			get
			{
				if (string.IsNullOrEmpty(_ID))
				{
					_ID = "GScreenOverlay_" + GMapHelper.GUniqueID;
				}
				return _ID;
			}
			set { _ID = value; }
		}

		public string image
		{
			get { return _image; }
			set { _image = value; }
		}

		public GScreenPoint position
		{
			get { return _position; }
			set { _position = value; }
		}

		public GScreenPoint anchor
		{
			get { return _anchor; }
			set { _anchor = value; }
		}

		public GScreenSize size
		{
			get { return _size; }
			set { _size = value; }
		}

		#endregion

		#region ToString

		public string ToString(string source)
		{
			MethodAttributesCollection methodParameters = new MethodAttributesCollection();

			// The image is added with typeof(string), unlike the other values. The arguments must
			// stay in the order image, position, anchor, size.
			methodParameters.Add(image, typeof(string));
			methodParameters.Add(position);
			methodParameters.Add(anchor);
			methodParameters.Add(size);

			StringBuilder sb = new StringBuilder();

			// The format has no parentheses of its own, so the argument list is written by
			// methodParameters.ToString.
			sb.AppendFormat("var {0} = new GScreenOverlay{1};", ID, methodParameters);
			sb.AppendFormat("{0}.id = '{0}';", ID); //same as Google's
			sb.AppendFormat("{0}.addOverlay({1});", source, ID);

			return sb.ToString();
		}

		#endregion
	}
}

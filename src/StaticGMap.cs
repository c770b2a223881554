/*
 * A web control that renders a map as a single img element. Its src is a static map URL built from
 * the center, size, zoom or span, language, format, map type, markers, key and paths. Markers and
 * paths are stored in ViewState so they survive postbacks. In design mode it draws a grey
 * placeholder box instead of requesting an image.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
	/// <summary>
	/// This class when are rendered, creates an static image from maps of GoogleMaps.
	/// </summary>
	[ToolboxData("<{0}:StaticGMap runat=server></{0}:StaticGMap>"),
	DefaultProperty("Key")]
	public class StaticGMap : AdvancedBaseGMap
	{
		#region ViewStateKeys

		/// <summary>
		/// These ViewState keys hold the marker and path lists between requests.
		/// </summary>
		protected const string StaticMarkersViewstateKey = "StaticMarkersViewstateKey";
		protected const string StaticPathViewstateKey = "StaticPathViewstateKey";

		#endregion

		#region Properties

		#region format

		/// <summary>
		/// The default is none, the first member, which GetImageSrc leaves out of the URL.
		/// </summary>
		private FormatEnum _format;

		[Browsable(true), DefaultValue(typeof (FormatEnum), "none"), TypeConverter(typeof (FormatEnum)), Category("GoogleMaps.Subgurim.NET"), Description("The map format")]
		public FormatEnum format
		{
			get { return _format; }
			set { _format = value; }
		}

		#endregion

		#region maptype

		private MapTypeEnum _maptype;

		[Browsable(true), DefaultValue(typeof (MapTypeEnum), "none"), TypeConverter(typeof (MapTypeEnum)), Category("GoogleMaps.Subgurim.NET"), Description("The map type")]
		public MapTypeEnum maptype
		{
			get { return _maptype; }
			set { _maptype = value; }
		}

		#endregion

		#region span

		/// <summary>
		/// When span is set it is sent instead of zoom, and the two are never both sent.
		/// </summary>
		private GLatLng _span;

		[Browsable(true), TypeConverter(typeof (GLatLng)), Category("GoogleMaps.Subgurim.NET"), Description("The map span")]
		public GLatLng span
		{
			get { return _span; }
			set { _span = value; }
		}

		#endregion

		#region Alt

		private string alt = string.Empty;

		/// <summary>
		/// The Alt of the img html object
		/// </summary>
		[Browsable(true), Category("GoogleMaps.Subgurim.NET"), Description("The Alt of the image")]
		public string Alt
		{
			get { return alt; }
			set { alt = value; }
		}

		#endregion

		#region staticGMarkers

		protected List<StaticGMarker> staticGMarkers
		{
			// When ViewState holds nothing, the getter returns a new list that is not stored
			// anywhere, so items added to it are lost. This is why addStaticGMarker stores a list
			// first.
			get { return ViewState[StaticMarkersViewstateKey] != null ? ((List<StaticGMarker>) ViewState[StaticMarkersViewstateKey]) : new List<StaticGMarker>(); }
			set { ViewState[StaticMarkersViewstateKey] = value; }
		}

		#endregion

		#region StaticPaths

		protected List<StaticPath> StaticPaths
		{
			get { return ViewState[StaticPathViewstateKey] != null ? (List<StaticPath>) ViewState[StaticPathViewstateKey] : new List<StaticPath>(); }
			set { ViewState[StaticPathViewstateKey] = value; }
		}

		#endregion

		#endregion

		#region Render

		protected override void Render(HtmlTextWriter writer)
		{
			if (DesignMode)
			{
				// Height and Width are written as their Unit strings, for example "300px".
				writer.Write(string.Format("<div style=\"height:{0};width:{1};font-size: 12px; font-family: Arial; background-color: #dcdcdc;\">Static Map</div>", Height, Width));
				return;
			}
			writer.Write(string.Format("<img border=\"0\" alt=\"{1}\" src=\"{0}\" />", GetImageSrc(), GetAlt()));
		}

		/// <summary>
		/// Gets the image source(src property)
		/// </summary>
		/// <returns>Returns the static map image url.</returns>
		private string GetImageSrc()
		{
			// Runs before "key" is added, since GoogleKey is sent in the URL.
			EnsureGoogleKey();

			var queryCollection = new QueryStringParameterCollection();
			queryCollection.Add("center", GCenter.ToString());
			// Uses the numeric Unit values, so a 400px by 300px control gives "400x300".
			queryCollection.Add("size", string.Format("{0}x{1}", Width.Value, Height.Value));

			if (span != null)
			{
				// UsCulture keeps "." as the decimal mark whatever the server culture is.
				queryCollection.Add("span", string.Format(GMapHelper.UsCulture, "{0},{1}", span.lat, span.lng));
			}
			else
			{
				queryCollection.Add("zoom", GZoom.ToString());
			}

			// The third argument controls whether the parameter is written: language only when it
			// is non-empty, and format and maptype only when they are not none.
			queryCollection.Add("hl", Language, !string.IsNullOrEmpty(Language));
			queryCollection.Add("format", format.ToString(), format != FormatEnum.none);
			queryCollection.Add("maptype", maptype.ToString(), maptype != MapTypeEnum.none);

			if (staticGMarkers.Count > 0)
			{
				AdvancedCollection tmpCol = new AdvancedCollection();
				tmpCol.NameValuesSeparator = "|";
				// All markers go into one "markers" value, separated by "|".
				tmpCol.Fill(staticGMarkers);
				queryCollection.Add("markers", tmpCol.ToString());
			}

			queryCollection.Add("key", GoogleKey);

			StringBuilder sb = new StringBuilder();
			// Each path becomes its own "&path=" parameter after the query collection, built from
			// the path's ToString.
			foreach (StaticPath path in StaticPaths)
			{
				sb.Append("&path=" + path);
			}

			string src = "http://maps.google.com/staticmap" + queryCollection + sb;
			return src;
		}

		private string GetAlt()
		{
			// For a non-professional control, a fixed text replaces whatever Alt holds.
			if (!isProfessional)
			{
				return "GoogleMaps Control for ASP.NET by Subgurim. http://googlemaps.example";
			}
			return Alt;
		}

		#endregion

		#region public methods

		public void Add(StaticGMarker staticGMarker)
		{
			addStaticGMarker(staticGMarker);
		}

		public void addStaticGMarker(StaticGMarker staticGMarker)
		{
			// An empty count means the getter may have returned an unattached list, so a new list
			// is stored in ViewState first. The next read then returns the stored list and the Add
			// lands in it.
			if (staticGMarkers.Count == 0)
			{
				staticGMarkers = new List<StaticGMarker>();
			}
			staticGMarkers.Add(staticGMarker);
		}
		
		public void Add(StaticPath path)
		{
			addStaticPath(path);
		}

		public void addStaticPath(StaticPath path)
		{
			// Keeps the same rule as addStaticGMarker, so paths are stored under their own
			// ViewState key.
			if (StaticPaths.Count == 0)
			{
				StaticPaths = new List<StaticPath>();
			}
			StaticPaths.Add(path);
		}

		#endregion

		#region enums

		//The format of the map to be returned
		public enum FormatEnum
		{
			/// <summary>
			/// none means the parameter is not sent, and each other member name is sent as written.
			/// </summary>
			none,
			gif,
			jpg,
			png32
		}

		public enum MapTypeEnum
		{
			none,
			roadmap,
			mobile,
			satellite,
			terrain,
			hybrid
		}

		#endregion
	}
}

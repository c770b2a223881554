/*
 * Describes a polygon overlay's points and its stroke and fill style, and writes JavaScript that
 * builds a point array, creates a GPolygon from it and adds it to a map. Points can be set as a
 * list, added one at a time, copied from a polyline, or generated as a regular shape around a
 * center. Two lazily generated names, one for the point array and one for the polygon object, keep
 * the emitted script variables apart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
	/// <summary>
	/// GoogleMaps Polygon
	/// </summary>
	[Serializable]
	public class GPolygon
	{
		#region Fields

		/// <summary>
		/// Left empty so that the ID getter generates a name on first read.
		/// </summary>
		private string _ID = string.Empty;

		private List<GLatLng> _points = new List<GLatLng>();

		//these default values are the same that in the GoogleMaps API
		private string _strokecolor = "#0000FF"; // blue
		/// <summary>
		/// Opacities stay within 0 to 1 because their setters clamp any value outside that range.
		/// </summary>
		private double _strokeopacity = 1d;
		private int _strokeweight = 2;

		//these two default values are the same that in the GoogleMaps API
		private string _fillcolor = "#0000FF"; // blue
		private double _fillopacity = 1d;

		//there is a separated property to the underlying polyline's name in order to avoid id conflicts
		private string _polygonID = string.Empty;

		//by default the GoogleMaps API sets the polygons clickable
		private bool _clickable = true;

		#endregion

		#region Constructors

		public GPolygon()
		{
		}

		/// <summary>
		/// The caller's list itself is kept, so later Add or close calls change that same list.
		/// </summary>
		public GPolygon(List<GLatLng> points)
		{
			this.points = points;
		}

		/// <summary>
		/// Takes the points and the stroke style from the polyline, while the fill keeps its
		/// defaults.
		/// </summary>
		public GPolygon(GPolyline polyline)
		{
			addFromPolyline(polyline, true);
		}

		public GPolygon(List<GLatLng> points, string strokeColor)
			: this(points)
		{
			this.strokeColor = strokeColor;
		}

		/// <summary>
		/// Color overloads go through strokeColorNet, which stores only the RGB part as "#RRGGBB".
		/// </summary>
		public GPolygon(List<GLatLng> points, Color strokeColor)
			: this(points)
		{
			strokeColorNet = strokeColor;
		}

		public GPolygon(List<GLatLng> points, string strokeColor, string fillColor)
			: this(points, strokeColor)
		{
			this.fillColor = fillColor;
		}

		public GPolygon(List<GLatLng> points, Color strokeColor, Color fillColor)
			: this(points, strokeColor)
		{
			fillColorNet = fillColor;
		}

		public GPolygon(List<GLatLng> points, string strokeColor, int strokeWeight)
			: this(points, strokeColor)
		{
			this.strokeWeight = strokeWeight;
		}

		public GPolygon(List<GLatLng> points, Color strokeColor, int strokeWeight)
			: this(points, strokeColor)
		{
			this.strokeWeight = strokeWeight;
		}

		public GPolygon(List<GLatLng> points, string strokeColor, int strokeWeight, double strokeOpacity)
			: this(points, strokeColor, strokeWeight)
		{
			this.strokeOpacity = strokeOpacity;
		}

		public GPolygon(List<GLatLng> points, Color strokeColor, int strokeWeight, double strokeOpacity)
			: this(points, strokeColor, strokeWeight)
		{
			this.strokeOpacity = strokeOpacity;
		}

		/// <summary>
		/// This overload sets only the fill, so the stroke keeps its default colour, weight and
		/// opacity.
		/// </summary>
		public GPolygon(List<GLatLng> points, string fillColor, double fillOpacity)
			: this(points)
		{
			this.fillColor = fillColor;
			this.fillOpacity = fillOpacity;
		}

		public GPolygon(List<GLatLng> points, Color fillColor, double fillOpacity)
			: this(points)
		{
			fillColorNet = fillColor;
			this.fillOpacity = fillOpacity;
		}

		public GPolygon(List<GLatLng> points, string strokeColor, int strokeWeight, double strokeOpacity, string fillColor, double fillOpacity)
			: this(points, strokeColor, strokeWeight, strokeOpacity)
		{
			this.fillColor = fillColor;
			this.fillOpacity = fillOpacity;
		}

		public GPolygon(List<GLatLng> points, Color strokeColor, int strokeWeight, double strokeOpacity, Color fillColor, double fillOpacity)
			: this(points, strokeColor, strokeWeight, strokeOpacity)
		{
			fillColorNet = fillColor;
			this.fillOpacity = fillOpacity;
		}

		#endregion

		#region Properties

		#region ID

		public string ID
		{
			get
			{
				// The name is generated once and then kept, so the array declaration and every
				// push line in ToString use the same variable.
				if (string.IsNullOrEmpty(_ID))
				{
					_ID = "polygonPoints_" + GMapHelper.GUniqueID;
				}
				return _ID;
			}
			set { _ID = value; }
		}

		#endregion

		#region PolygonID

		/// <summary>
		/// Used as underlying polyline's ID
		/// </summary>
		public string PolygonID
		{
			// Generated in the same way as ID but with its own prefix, so the polygon variable
			// never shares the point array's name.
			get
			{
				if (string.IsNullOrEmpty(_polygonID))
				{
					_polygonID = "polygonID_" + GMapHelper.GUniqueID;
				}
				return _polygonID;
			}
			set { _polygonID = value; }
		}

		#endregion

		#region points

		public List<GLatLng> points
		{
			get { return _points; }
			set { _points = value; }
		}

		#endregion

		#region strokeWeight

		public int strokeWeight
		{
			get { return _strokeweight; }
			set { _strokeweight = value; }
		}

		#endregion

		#region strokeOpacity

		public double strokeOpacity
		{
			get { return _strokeopacity; }
			set
			{
				// Clamps out-of-range values, for example 1.5 becomes 1 and -0.2 becomes 0.
				if (value > 1)
				{
					value = 1;
				}
				if (value < 0)
				{
					value = 0;
				}
				_strokeopacity = value;
			}
		}

		#endregion

		#region strokeColor

		public string strokeColor
		{
			get { return _strokecolor; }
			// Values pass through GMapHelper.SetColor before they are stored, and strokeColorNet
			// reads them back through GetColorFromString.
			set { _strokecolor = GMapHelper.SetColor(value); }
		}

		public Color strokeColorNet
		{
			get { return GMapHelper.GetColorFromString(strokeColor); }
			// Alpha is dropped here, so Color.FromArgb(255,128,0) is stored as "#FF8000".
			set { strokeColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
		}

		#endregion

		#region fillOpacity

		public double fillOpacity
		{
			get { return _fillopacity; }
			set
			{
				if (value > 1)
				{
					value = 1;
				}
				if (value < 0)
				{
					value = 0;
				}
				_fillopacity = value;
			}
		}

		#endregion

		#region fillColor

		public string fillColor
		{
			get { return _fillcolor; }
			set { _fillcolor = GMapHelper.SetColor(value); }
		}

		public Color fillColorNet
		{
			get { return GMapHelper.GetColorFromString(fillColor); }
			set { fillColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B); }
		}

		#endregion

		#region clickable

		public bool clickable
		{
			get { return _clickable; }
			set { _clickable = value; }
		}

		#endregion

		#endregion

		#region Methods

		public void Add(GLatLng point)
		{
			points.Add(point);
		}

		/// <summary>
		/// Appends the first point when the last point differs from it, which closes the ring; an
		/// empty list is left unchanged.
		/// </summary>
		public void close()
		{
			if (points.Count > 0)
			{
				if (points[0] != points[points.Count - 1])
				{
					points.Add(points[0]);
				}
			}
		}

		/// <summary>
		/// Appends sides+1 points, and the last one repeats the first angle so the outline closes.
		/// The step is in degrees and is converted to radians, while inclination is already in
		/// radians. The radius is added straight to lat and lng. For example, with 4 sides, radius
		/// 1 and inclination 0, the points are center+(1,0), (0,1), (-1,0), (0,-1) and then (1,0)
		/// again.
		/// </summary>
		public void createPolygon(GLatLng center, int sides, double radius, double inclination)
		{
			double angle = 360d / sides;

			for (int i = 0; i < sides + 1; i++)
			{
				double newAngle = angle * i * (Math.PI / 180) + inclination;
				double lat = center.lat + (radius * Math.Cos(newAngle));
				double lng = center.lng + (radius * Math.Sin(newAngle));
				points.Add(new GLatLng(lat, lng));
			}
		}

		/// <summary>
		/// The default inclination is half a step, so 4 sides start at 45° and give a square with
		/// edges parallel to the axes.
		/// </summary>
		public void createPolygon(GLatLng center, int sides, double radius)
		{
			createPolygon(center, sides, radius, Math.PI / sides);
		}

		/// <summary>
		/// Appends the points to any that are already present. Copying the style overwrites stroke
		/// values only, and the opacity is still clamped.
		/// </summary>
		public void addFromPolyline(GPolyline polyline, bool setPolylineStyles)
		{
			points.AddRange(polyline.points);
			if (setPolylineStyles)
			{
				strokeColor = polyline.color;
				strokeOpacity = polyline.opacity;
				strokeWeight = polyline.weight;
			}
		}

		#endregion

		#region ToString

		/// <summary>
		/// With no points, the method returns an empty string and emits no script at all.
		/// </summary>
		public string ToString(string source)
		{
			StringBuilder sb = new StringBuilder();
			if (points.Count == 0)
			{
				return string.Empty;
			}

			sb.AppendFormat("var {0} = [];", ID);
			foreach (GLatLng p in points)
			{
				sb.AppendFormat(GMapHelper.UsCulture, "{0}.push({1});", ID, p.ToString("new"));
			}

			// The leading "," places these values after the point array in the constructor call.
			// The constructor reads them by position, so the order below must not change.
			AdvancedCollection polygonParameters = new AdvancedCollection();
			polygonParameters.StartOfCollection = ",";
			polygonParameters.NameValuesSeparator = ",";

			//new polygon must follow this rule: strokeColor, strokeWeight, strokeOpacity, fillColor, fillOpacity

			//strokeColor attribute
			polygonParameters.Add(string.Format("\"{0}\"", strokeColor));
			//strokeWeight attribute
			polygonParameters.Add(strokeWeight.ToString());
			//strokeOpacity attribute
			polygonParameters.Add(Convert.ToString(strokeOpacity, GMapHelper.UsCulture));
			//fillColor attribute
			polygonParameters.Add(string.Format("\"{0}\"", fillColor));
			//fillOpacity attribute
			polygonParameters.Add(Convert.ToString(fillOpacity, GMapHelper.UsCulture));


			// clickable is written only when it is false, because true is already the default.
			JSONCollection optionals = new JSONCollection();
			optionals.Add("clickable", clickable, (!clickable));

			sb.AppendFormat("var {0} = new GPolygon({1}{2}{3});", PolygonID, ID, polygonParameters, optionals);
			sb.AppendFormat("{0}.id = '{0}';", PolygonID);//same as Google's
			sb.AppendFormat("{0}.gtype = 'polygon';", PolygonID);//used by some posible callbacks
			// source is the JavaScript expression for the map that receives the overlay.
			sb.AppendFormat("{0}.addOverlay({1});", source, PolygonID);

			return sb.ToString();
		}

		#endregion
	}
}

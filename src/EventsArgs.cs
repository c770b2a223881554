/*
 * Generates JavaScript text for map pages and holds the arguments of server-side map events.
 * Window writes one call to the method named in its `who` field. The call is aimed at the first
 * target that is set, in this order: marker, polygon, polyline, point, then the map centre. For
 * markers and shapes it also writes an event listener, and it writes an immediate call when
 * `opened` is true. GInfoWindowTab, GCustomOverlay and DragZoomOtherOptions each turn their
 * settings into a script fragment or JSON text. GAjaxServerEventArgs builds centre, bounds, zoom,
 * map type and store from the strings a client posts.
 */
using System;
using System.Text;
using System.Web.Configuration;
using System.Web.UI;
using System.Xml.Serialization;
using Subgurim.Web;

namespace Subgurim.Controles
{
	/// <summary>
	/// Base for script-writing windows. The generated call names the method held in `who`, so a
	/// subclass must set it before any output is produced.
	/// </summary>
	[Serializable]
	public class Window
	{
		/// <summary>
		/// Empty in this base class, which would write a call like "map.()". GShowMapBlowUp fills
		/// it in its parameterless constructor, and every other constructor chains to that one.
		/// </summary>
		protected string who = "";
		private GMarker _gMarker;
		private GPolygon _gPolygon;
		private GPolyline _gPolyline;
		private bool _opened;
		private GInfoWindowOptions _options;
		/// <summary>
		/// Event that triggers the listener written by WriteListener. It is click unless a
		/// constructor or the setter changes it.
		/// </summary>
		private GListener.Event _sourceEvent = GListener.Event.click;
		private string _ID = string.Empty;
		private GLatLng _point;

		public string ID
		{
			get
			{
				// Made on first read and then kept, so every later read on the same instance gets
				// the same generated ID. There is no setter.
				if ((_ID == null) || (_ID.Length == 0))
					_ID = "window_" + GMapHelper.GUniqueID;

				return _ID;
			}
		}

		public GMarker gMarker
		{
			set
			{
				_gMarker = value;
			}
			get
			{
				return _gMarker;
			}
		}


		public GPolygon gPolygon
		{
			set
			{
				_gPolygon = value;
			}
			get
			{
				return _gPolygon;
			}
		}

		public GPolyline gPolyline
		{
			set
			{
				_gPolyline = value;
			}
			get
			{
				return _gPolyline;
			}
		}


		public GLatLng point
		{
			set
			{
				_point = value;
			}
			get
			{
				return _point;
			}
		}

		public GInfoWindowOptions options
		{
			set
			{
				_options = value;
			}
			get
			{
				return _options;
			}
		}

		public bool opened
		{
			set
			{
				_opened = value;
			}
			get
			{
				return _opened;
			}
		}

		public GListener.Event sourceEvent
		{
			set
			{
				_sourceEvent = value;
			}
			get
			{
				return _sourceEvent;
			}
		}

		/// <summary>
		/// `source` is the script expression for the map and `param` is an optional extra argument.
		/// Example: a marker with ID m1, opened, no param and no options gives the marker's script,
		/// then its listener, then "m1.showMapBlowup();".
		/// </summary>
		internal string ToString(string source, string param)
		{
			var temp = new StringBuilder();
			var param_isnotempty = !string.IsNullOrEmpty(param);

			if (gMarker != null)
			{
				var markerID = gMarker.ID;
				// The marker's own script is written before the listener and the call, so the
				// marker variable exists when they run.
				temp.Append(gMarker.ToString(source));
				temp.Append(WriteListener(source, param));

				if (opened)
					temp.AppendFormat("{0}.{1}({2}{3});", markerID, who, param, WriteOptions(param_isnotempty));
			}
			else if (gPolygon != null || gPolyline != null)
			{
				// A shape has no single position, so the call is sent to the map with a computed
				// anchor point.
				string shapeCenter = string.Empty;

				//CENTER POINT
				if (gPolygon != null)
				{
					// This changes the caller's polygon object before its script is written, and
					// the change stays after this method returns.
					gPolygon.clickable = true;
					var bounds = GLatLngBounds.GetLatLngBoundsFromPolygon(gPolygon);
					temp.Append(gPolygon.ToString(source));
					shapeCenter = bounds.getCenter().ToString("new");
				}
				else if (gPolyline != null)
				{
					gPolyline.clickable = true;
					temp.Append(gPolyline.ToString(source));
					// A polyline is anchored at its first vertex, not its centre. An empty points
					// list makes this index throw.
					shapeCenter = gPolyline.points[0].ToString("new");
				}

				temp.Append(WriteListener(source, param));

				if (opened)
					temp.AppendFormat("{0}.{1}({2}{3}{4});", source, who, shapeCenter, !param_isnotempty ? string.Empty : "," + param, WriteOptions(true));
			}
			else if (null != point)
			{
				// For a bare point no listener is written, and the call is written whether or not
				// `opened` is set.
				temp.AppendFormat(GMapHelper.UsCulture, "{0}.{1}({2}{3}", source, who, point.ToString("new"), !param_isnotempty ? string.Empty : "," + param);
				temp.Append(WriteOptions(true));
				temp.Append(");");
			}
			else
			{
				// The {0} placeholder is used twice, so the map's own getCenter() is evaluated in
				// the browser as the anchor.
				temp.AppendFormat(GMapHelper.UsCulture, "{0}.{1}({0}.getCenter(){2}", source, who, !param_isnotempty ? string.Empty : "," + param);
				temp.Append(WriteOptions(true));
				temp.Append(");");
			}
			return temp.ToString();
		}

		/// <summary>
		/// Returns an empty string for the point and map-centre cases. The shape branch repeats the
		/// centre calculation from ToString, so the two methods must be changed together.
		/// </summary>
		public string WriteListener(string source, string param)
		{
			var temp = new StringBuilder();
			if (gMarker != null)
			{
				bool param_isnotempty = !string.IsNullOrEmpty(param);				
				string markerID = gMarker.ID;
				// The "F" format gives the enum member's name, such as click. The doubled braces
				// produce literal braces, for example "GEvent.addListener(m1, 'click', function(){
				// m1.showMapBlowup(); });".
				temp.AppendFormat("GEvent.addListener({0}, '{1}', function(){{ {0}.{2}({3}{4}); }});", markerID, sourceEvent.ToString("F"), who, param, WriteOptions(param_isnotempty));
			}
			else if (gPolygon != null || gPolyline != null)
			{
				var shapeID = string.Empty;
				var shapeCenter = string.Empty;

				//CENTER POINT
				if (gPolygon != null)
				{
					var bounds = GLatLngBounds.GetLatLngBoundsFromPolygon(gPolygon);
					shapeCenter = bounds.getCenter().ToString("new");
					shapeID = gPolygon.PolygonID;
				}
				else if (gPolyline != null)
				{
					shapeCenter = gPolyline.points[0].ToString("new");
					shapeID = gPolyline.PolylineID;
				}

				var param_isnotempty = !string.IsNullOrEmpty(param);
				// The listener is bound to the shape's ID but calls the method on the map.
				// Append(object) writes the GListener through its ToString.
				var listener = new GListener(shapeID, sourceEvent, string.Format("function(){{ {0}.{1}({2}{3}{4}); }}", source, who, shapeCenter, !param_isnotempty ? string.Empty : "," + param, WriteOptions(true)));
				temp.Append(listener);
			}
			return temp.ToString();
		}

		/// <summary>
		/// Returns empty text when no options are set. The comma is added only when another
		/// argument comes before the options.
		/// </summary>
		protected string WriteOptions(bool addInitialComma)
		{
			if (options == null)
				return string.Empty;

			// Passes the runtime subclass type, not Window, so the serialized options can depend
			// on which subclass is writing.
			var optionsString = options.ToString(GetType());
			optionsString = addInitialComma ? "," + optionsString : optionsString;
			return optionsString;
		}
	}

	[Serializable]
	public class GShowMapBlowUp : Window
	{
		/// <summary>
		/// Every overload chains back here, so `who` is always set before any output.
		/// </summary>
		public GShowMapBlowUp()
		{
			who = "showMapBlowup";
		}

		/// <summary>
		/// The marker overloads each add one setting and pass the rest to a shorter overload. Each
		/// one sets `gMarker`, which wins over every other target.
		/// </summary>
		public GShowMapBlowUp(GMarker gMarker)
			: this()
		{
			this.gMarker = gMarker;
		}

		public GShowMapBlowUp(GMarker gMarker, GListener.Event sourceEvent)
			: this(gMarker)
		{
			this.sourceEvent = sourceEvent;
		}

		public GShowMapBlowUp(GMarker gMarker, bool openedOnLoad)
			: this(gMarker)
		{
			opened = openedOnLoad;
		}
		public GShowMapBlowUp(GMarker gMarker, bool openedOnLoad, GListener.Event sourceEvent)
			: this(gMarker, openedOnLoad)
		{
			this.sourceEvent = sourceEvent;
		}

		public GShowMapBlowUp(GMarker gMarker, GInfoWindowOptions options)
			: this(gMarker)
		{
			this.options = options;
		}

		public GShowMapBlowUp(GMarker gMarker, GInfoWindowOptions options, GListener.Event sourceEvent)
			: this(gMarker, options)
		{
			this.sourceEvent = sourceEvent;
		}


		public GShowMapBlowUp(GMarker gMarker, bool openedOnLoad, GInfoWindowOptions options)
			: this(gMarker, openedOnLoad)
		{
			this.options = options;
		}

		public GShowMapBlowUp(GMarker gMarker, bool openedOnLoad, GInfoWindowOptions options, GListener.Event sourceEvent)
			: this(gMarker, openedOnLoad, options)
		{
			this.sourceEvent = sourceEvent;
		}

		/// <summary>
		/// With a point, WriteListener writes nothing, and ToString calls the method right away
		/// whatever `opened` is set to.
		/// </summary>
		public GShowMapBlowUp(GLatLng point)
			: this()
		{
			this.point = point;
		}

		public GShowMapBlowUp(GLatLng point, bool openedOnLoad)
			: this(point)
		{
			opened = openedOnLoad;
		}
		public GShowMapBlowUp(GLatLng point, GInfoWindowOptions options)
			: this(point)
		{
			this.options = options;
		}

		public GShowMapBlowUp(GLatLng point, bool openedOnLoad, GInfoWindowOptions options)
			: this(point, openedOnLoad)
		{
			this.options = options;
		}

		/// <summary>
		/// A public shortcut to the internal two-argument ToString with an empty param, so no extra
		/// argument is written.
		/// </summary>
		public string ToString(string source)
		{
			return ToString(source, string.Empty);
		}
	}

	[Serializable]
	public class GInfoWindowTab
	{
		private string _html = string.Empty;
		private string _javascript = string.Empty;
		private string _label = string.Empty;

		public GInfoWindowTab()
		{
		}

		public GInfoWindowTab(string label, string html)
		{
			this.label = label;
			this.html = html;
		}

		public string label
		{
			set { _label = value; }
			get { return _label; }
		}

		public string html
		{
			set { _html = value; }
			get { return _html; }
		}

		public string javascript
		{
			set { _javascript = value; }
			get { return _javascript; }
		}

		/// <summary>
		/// The label goes in double quotes and the prepared HTML in single quotes. Non-empty
		/// prepared JavaScript is joined on with "+", so it is concatenated onto the HTML string in
		/// the browser.
		/// </summary>
		public override string ToString()
		{
			var _output = GMapHelper.PrepareJavascript(html, false); ;
			var _output_js = GMapHelper.PrepareJavascript(javascript, false);
			return string.Format("new GInfoWindowTab(\"{0}\", '{1}'{2})", label, _output, !string.IsNullOrEmpty(_output_js) ? "+" + _output_js : string.Empty);
		}
	}

    /// <summary>
    /// Holds a script template with [[[MAP]]] and [[[OPTIONS]]] placeholders, chosen by enum value
    /// or set directly through `text`.
    /// </summary>
    [Serializable]
    public class GCustomOverlay
    {
        public enum Overlay
        {
            Rectangle
        }

        private string _options;
        private string _text;

        public GCustomOverlay()
        {}

        public GCustomOverlay(Overlay overlay)
        {
            text = GetText(overlay);
        }

        public GCustomOverlay(Overlay overlay, string options)
            : this(overlay)
        {
            this.options = options;
        }

        /// <summary>
        /// An unknown enum value gives empty text, and ToString then writes nothing.
        /// </summary>
        private static string GetText(Overlay overlay)
        {
            switch (overlay)
            {
                case Overlay.Rectangle:
                    return Rectangle;
                default:
                    return string.Empty;
            }
        }

        public string text
        {
            set { _text = value; }
            get { return _text; }
        }

        public string options
        {
            set { _options = value; }
            get { return _options; }
        }

        /// <summary>
        /// Every [[[MAP]]] becomes `source`. [[[OPTIONS]]] becomes ", options" or nothing. Example:
        /// source map1 and options "3, '#ff0000'" give "map1.addOverlay(new Rectangle(rectBounds,
        /// 3, '#ff0000'));".
        /// </summary>
        public string ToString(string source)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            var temp = new StringBuilder();
            temp.Append(text.Replace("[[[MAP]]]", source).Replace("[[[OPTIONS]]]", string.IsNullOrEmpty(options) ? string.Empty : ", " + options));
            return temp.ToString();
        }

        /// <summary>
        /// The script moves each edge of the current map bounds in by a quarter of the span. For a
        /// latitude span of 8, that is 2 from each side, so the rectangle covers the middle half of
        /// each dimension.
        /// </summary>
        private const string Rectangle = @"
            // A Rectangle is a simple overlay that outlines a lat/lng bounds on the
            // map. It has a border of the given weight and color and can optionally
            // have a semi-transparent background color.
            function Rectangle(bounds, opt_weight, opt_color) {
              this.bounds_ = bounds;
              this.weight_ = opt_weight || 2;
              this.color_ = opt_color || '#888888';
            }
            Rectangle.prototype = new GOverlay();

            // Creates the DIV representing this rectangle.
            Rectangle.prototype.initialize = function(map) {
              // Create the DIV representing our rectangle
              var div = document.createElement('div');
              div.style.border = this.weight_ + 'px solid ' + this.color_;
              div.style.position = 'absolute';

              // Our rectangle is flat against the map, so we add our selves to the
              // MAP_PANE pane, which is at the same z-index as the map itself (i.e.,
              // below the marker shadows)
              map.getPane(G_MAP_MAP_PANE).appendChild(div);

              this.map_ = map;
              this.div_ = div;
            }

            // Remove the main DIV from the map pane
            Rectangle.prototype.remove = function() {
              this.div_.parentNode.removeChild(this.div_);
            }

            // Copy our data to a new Rectangle
            Rectangle.prototype.copy = function() {
              return new Rectangle(this.bounds_, this.weight_, this.color_,
                                   this.backgroundColor_, this.opacity_);
            }

            // Redraw the rectangle based on the current projection and zoom level
            Rectangle.prototype.redraw = function(force) {
              // We only need to redraw if the coordinate system has changed
              if (!force) return;

              // Calculate the DIV coordinates of two opposite corners of our bounds to
              // get the size and position of our rectangle
              var c1 = this.map_.fromLatLngToDivPixel(this.bounds_.getSouthWest());
              var c2 = this.map_.fromLatLngToDivPixel(this.bounds_.getNorthEast());

              // Now position our DIV based on the DIV coordinates of our bounds
              this.div_.style.width = Math.abs(c2.x - c1.x) + 'px';
              this.div_.style.height = Math.abs(c2.y - c1.y) + 'px';
              this.div_.style.left = (Math.min(c2.x, c1.x) - this.weight_) + 'px';
              this.div_.style.top = (Math.min(c2.y, c1.y) - this.weight_) + 'px';
            }

            // Display a rectangle in the center of the map at about a quarter of
            // the size of the main map
            var bounds = [[[MAP]]].getBounds();
            var southWest = bounds.getSouthWest();
            var northEast = bounds.getNorthEast();
            var lngDelta = (northEast.lng() - southWest.lng()) / 4;
            var latDelta = (northEast.lat() - southWest.lat()) / 4;
            var rectBounds = new GLatLngBounds(
            new GLatLng(southWest.lat() + latDelta, southWest.lng() + lngDelta),
            new GLatLng(northEast.lat() - latDelta, northEast.lng() - lngDelta));
            [[[MAP]]].addOverlay(new Rectangle(rectBounds[[[OPTIONS]]]));            
        ";
    }

	/// <summary>
	/// Each setting goes into the JSON only when it differs from its default, so untouched settings
	/// leave the client's own defaults in place.
	/// </summary>
	[Serializable]
	public class DragZoomOtherOptions
	{
		private string _buttonHTML = string.Empty;
		private string _buttonStartingStyle = string.Empty;
		private string _buttonStyle = string.Empty;
		private string _buttonZoomingHTML = string.Empty;
		private string _buttonZoomingStyle = string.Empty;
		private string _backButtonHTML = string.Empty;
		private string _backButtonStyle = string.Empty;
		private bool _backButtonEnabled = false;
		/// <summary>
		/// -1 means leave it out. Any value of 0 or more, including 0, is written.
		/// </summary>
		private int _overlayRemoveTime = -1;
		private bool _stickyZoomEnabled = false;

		public string buttonHTML
		{
			set { _buttonHTML = value; }
			get { return _buttonHTML; }
		}
		public string buttonStartingStyle
		{
			set { _buttonStartingStyle = value; }
			get { return _buttonStartingStyle; }
		}
		public string buttonStyle
		{
			set { _buttonStyle = value; }
			get { return _buttonStyle; }
		}
		public string buttonZoomingHTML
		{
			set { _buttonZoomingHTML = value; }
			get { return _buttonZoomingHTML; }
		}
		public string buttonZoomingStyle
		{
			set { _buttonZoomingStyle = value; }
			get { return _buttonZoomingStyle; }
		}
		public string backButtonHTML
		{
			set { _backButtonHTML = value; }
			get { return _backButtonHTML; }
		}
		public string backButtonStyle
		{
			set { _backButtonStyle = value; }
			get { return _backButtonStyle; }
		}
		public bool backButtonEnabled
		{
			set { _backButtonEnabled = value; }
			get { return _backButtonEnabled; }
		}
		public int overlayRemoveTime
		{
			set { _overlayRemoveTime = value; }
			get { return _overlayRemoveTime; }
		}
		public bool stickyZoomEnabled
		{
			set { _stickyZoomEnabled = value; }
			get { return _stickyZoomEnabled; }
		}

		public override string ToString()
		{
			// The third argument of each Add is its inclusion test. Strings are written only when
			// non-empty, and booleans only when true, so false never appears in the output.
			var json = new Subgurim.Helpers.JSONCollection(false);			
			json.Add("buttonHTML", buttonHTML, !string.IsNullOrEmpty(buttonHTML), typeof(string));
			json.Add("buttonStartingStyle", buttonStartingStyle, !string.IsNullOrEmpty(buttonStartingStyle), typeof(string));
			json.Add("buttonStyle", buttonStyle, !string.IsNullOrEmpty(buttonStyle), typeof(string));
			json.Add("buttonZoomingHTML", buttonZoomingHTML, !string.IsNullOrEmpty(buttonZoomingHTML), typeof(string));
			json.Add("buttonZoomingStyle", buttonZoomingStyle, !string.IsNullOrEmpty(buttonZoomingStyle), typeof(string));
			json.Add("backButtonHTML", backButtonHTML, !string.IsNullOrEmpty(backButtonHTML), typeof(string));
			json.Add("backButtonStyle", backButtonStyle, !string.IsNullOrEmpty(backButtonStyle), typeof(string));

			json.Add("backButtonEnabled", backButtonEnabled, backButtonEnabled, typeof(bool));
			// Unlike the other entries, this one passes no type argument.
			json.Add("overlayRemoveTime", overlayRemoveTime, overlayRemoveTime >= 0);
			json.Add("stickyZoomEnabled", stickyZoomEnabled, stickyZoomEnabled, typeof(bool));

			return json.ToString();
		}
	}

	/// <summary>
	/// Data for a server-side map event, built either from objects or from strings sent by the
	/// client.
	/// </summary>
	public class GAjaxServerEventArgs : EventArgs
	{
		private GLatLng _point;
		private GLatLng _center;
		private GLatLngBounds _bounds;
		private string _map = string.Empty;
		private string _who = string.Empty;
		private int _zoom;
		/// <summary>
		/// Starts as an empty Store, so `store` is not null unless someone sets it to null.
		/// </summary>
		private Store _store = new Store();
		private GMapType.GTypes _mapType;
		
		public GAjaxServerEventArgs(string map, GLatLng center)
		{
			this.map = map;
			this.center = center;
		}

		public GAjaxServerEventArgs(string map, GLatLng center, GLatLngBounds bounds)
			: this(map, center)
		{
			this.bounds = bounds;
		}

		public GAjaxServerEventArgs(string map, string sCenter)
			: this(map, latlngFromString(sCenter))
		{
		}

		/// <summary>
		/// Convert.ToInt32 throws on text that is not a number, and a null zoom string becomes 0.
		/// The corner strings are parsed the same way as the centre.
		/// </summary>
		public GAjaxServerEventArgs(string map, string sCenter, string sw, string ne, string zoom, string mapType)
			: this(map, latlngFromString(sCenter))
		{
			bounds = new GLatLngBounds(latlngFromString(sw), latlngFromString(ne));
			this.zoom = Convert.ToInt32(zoom);
			this.mapType = GMapType.getType(mapType);
		}

		/// <summary>
		/// Positions are map, centre, south-west, north-east, zoom and map type. At least six
		/// entries are needed. The store is read only when there are exactly seven, and any entries
		/// beyond that are ignored.
		/// </summary>
		public GAjaxServerEventArgs(string[] commonArgs)
			: this(commonArgs[0], commonArgs[1], commonArgs[2], commonArgs[3], commonArgs[4], commonArgs[5])
		{
			if (commonArgs.Length == 7)
				store = new Store(commonArgs[6]);
		}

		/// <summary>
		/// When no point has been set, this returns the centre.
		/// </summary>
		public GLatLng point
		{
			get
			{
				if (_point == null)
					return center;

				return _point;
			}
			set
			{
				_point = value;
			}
		}
		public GLatLng center
		{
			set
			{
				_center = value;
			}
			get
			{
				return _center;
			}
		}
		public GLatLngBounds bounds
		{
			set
			{
				_bounds = value;
			}
			get
			{
				return _bounds;
			}
		}
		/// <summary>
		/// When empty or null, this returns the map name, so it gives a value whenever `map` has
		/// one.
		/// </summary>
		public string who
		{
			set
			{
				_who = value;
			}
			get
			{
				if (_who == null || _who.Length == 0)
					return map;

				return _who;
			}
		}

		public string map
		{
			set
			{
				_map = value;
			}
			get
			{
				return _map;
			}
		}

		public static GLatLng latlngFromString(string spoint)
		{
			spoint = spoint.Replace("(", "").Replace(")", "");
			var points = spoint.Split(',');
			return new GLatLng(Convert.ToDouble(points[0], GMapHelper.UsCulture), Convert.ToDouble(points[1], GMapHelper.UsCulture));
		}

		public int zoom
		{
			set
			{
				_zoom = value;
			}
			get
			{
				return _zoom;
			}
		}
		public Store store
		{
			set
			{
				_store = value;
			}
			get
			{
				return _store;
			}
		}
		public GMapType.GTypes mapType
		{
			set { _mapType = value; }
			get { return _mapType; }
		}
	}

	/// <summary>
	/// Declares its own `_mapType` and `mapType`, which hide the base members. The two values are
	/// stored separately, and which one you read depends on the static type of the reference.
	/// </summary>
	public class GAjaxServerEventMapArgs : GAjaxServerEventArgs
	{
		private GMapType.GTypes _mapType;

		public GAjaxServerEventMapArgs(string map, GLatLng center, GMapType.GTypes mapType)
			: base(map, center)
		{
			this.mapType = mapType;
		}
		public GAjaxServerEventMapArgs(string map, string sCenter, GMapType.GTypes mapType)
			: base(map, sCenter)
		{
			this.mapType = mapType;
		}

		public GAjaxServerEventMapArgs(string map, GLatLng center, string sMapType)
			: this(map, center, GMapType.getType(sMapType))
		{
		}
		public GAjaxServerEventMapArgs(string map, string sCenter, string sMapType)
			: this(map, sCenter, GMapType.getType(sMapType))
		{
		}

		/// <summary>
		/// The base constructor parses commonArgs[5] into the base class's map type. sMapType fills
		/// only this class's hiding property.
		/// </summary>
		public GAjaxServerEventMapArgs(string[] commonArgs, string sMapType)
			: base(commonArgs)
		{
			mapType = GMapType.getType(sMapType);
		}

		public GMapType.GTypes mapType
		{
			set { _mapType = value; }
			get { return _mapType; }
		}
	}
}

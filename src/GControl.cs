/*
 * Builds the browser script that adds one control to a map: ToString(source) writes an optional
 * script definition from text, then a call to source.addControl. The constructors fill in what
 * that call uses. A built-in control gets a G-prefixed enum name and no definition. An extra
 * control gets its plain enum name plus the minimized class definition from ExtraBuiltText. An
 * IGControl object supplies the constructor expression directly through js. The position is added
 * as a second argument only when it is set. GetGMapsUpdateProgressControl is separate: it returns
 * a class definition that the caller places itself.
 */
#region using

using System;
using System.Text;
using Subgurim.Web;

#endregion

namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GControl.
    /// </summary>
    [Serializable]
    public class GControl
    {
        #region Enums

        /// <summary>
        /// Enumeration of preBuilt controls
        /// </summary>
        public enum preBuilt
        {
            /// <summary>
            /// The large map control.
            /// </summary>
            LargeMapControl,

            /// <summary>
            /// The small map control.
            /// </summary>
            SmallMapControl,

            /// <summary>
            /// The small zoom control.
            /// </summary>
            SmallZoomControl,

            /// <summary>
            /// The scale control.
            /// </summary>
            ScaleControl,

            /// <summary>
            /// The map type control.
            /// </summary>
            MapTypeControl,

            /// <summary>
            /// The menu map type control.
            /// </summary>
            MenuMapTypeControl,

            /// <summary>
            /// The hierarchical map type control.
            /// </summary>
            HierarchicalMapTypeControl,

            /// <summary>
            /// The overview map control.
            /// </summary>
            GOverviewMapControl,
        }

        /// <summary>
        /// Enumeration of extraBuilt Javascript controls
        /// </summary>
        public enum extraBuilt
        {
            /// <summary>
            /// The textual zoom control.
            /// </summary>
            TextualZoomControl,

            /// <summary>
            /// The textual coordinates control.
            /// </summary>
            TextualCoordinatesControl,

            /// <summary>
            /// The textual on-click coordinates control.
            /// </summary>
            TextualOnClickCoordinatesControl,

            /// <summary>
            /// The center mark control.
            /// </summary>
            MarkCenter,

            /// <summary>
            /// The numerical zoom control.
            /// </summary>
            NumericalZoomControl,
        }

        #endregion

        #region Fields


        /// <summary>
        /// Holds an explicit constructor expression. It is set only by the IGControl constructors,
        /// and while it is empty the js getter builds the expression from name.
        /// </summary>
        private string _js = string.Empty;
        private string _name;
        /// <summary>
        /// Stays null unless a positioned constructor or the setter assigns it, and ToString then
        /// writes addControl with no position argument.
        /// </summary>
        private GControlPosition _position;
        /// <summary>
        /// Script written before the addControl call, so a class it defines exists by the time the
        /// constructor expression runs.
        /// </summary>
        private string _text = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the js.
        /// </summary>
        /// <value>The js.</value>
        internal string js
        {
            // Falls back to calling a parameterless constructor named after the control. For
            // example, name "GScaleControl" gives "new GScaleControl()".
            get { return string.IsNullOrEmpty(_js) ? "new " + name + "()" : _js; }
            set { _js = value; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public GControlPosition position
        {
            get { return _position; }
            set { _position = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="position">The position.</param>
        public GControl(string name, GControlPosition position)
            : this(name)
        {
            // The chained constructor has already set name, so this only adds the position. The
            // other positioned overloads follow the same pattern.
            this.position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public GControl(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="built">The built.</param>
        /// <param name="position">The position.</param>
        public GControl(preBuilt built, GControlPosition position)
            : this(built)
        {
            this.position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="built">The built.</param>
        public GControl(preBuilt built)
        {
            // Built-in controls get a G-prefixed name and no text, so ToString emits only the
            // addControl call.
            name = GetControl(built);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="built">The built.</param>
        /// <param name="position">The position.</param>
        public GControl(extraBuilt built, GControlPosition position)
            : this(built)
        {
            this.position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="built">The built.</param>
        public GControl(extraBuilt built)
        {
            // This binds to the Enum overload, because the preBuilt overload cannot take an
            // extraBuilt value. The name therefore stays unprefixed and matches the function
            // declared in the definition script, e.g. "new TextualZoomControl()".
            name = GetControl(built);
            // Stores the definition so that ToString writes it ahead of the addControl call that
            // uses it.
            text = ExtraBuiltText(built);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="position">The position.</param>
        /// <param name="text">The text.</param>
        public GControl(string name, GControlPosition position, string text)
            : this(name, text)
        {
            this.position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="text">The text.</param>
        public GControl(string name, string text)
        {
            // With this overload the caller supplies both the constructor name and any definition
            // script, and neither is checked.
            this.name = name;
            this.text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="position">The position.</param>
        public GControl(IGControl control, GControlPosition position) : this(control)
        {
            this.position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GControl"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public GControl(IGControl control)
        {
            // Records the runtime type name, e.g. "DragZoomControl". Because js is set on the next
            // line, this name is not used in the generated expression.
            name = control.GetType().Name;
            // The object's own string form becomes the constructor expression and replaces the
            // "new name()" fallback.
            js = control.ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the javascript that adds this control to the given map.
        /// </summary>
        /// <param name="source">The javascript name of the map.</param>
        /// <returns>
        /// A <see cref="T:System.String"/> with the javascript code.
        /// </returns>
        public string ToString(string source)
        {
            // Trace: source "map" with extraBuilt.NumericalZoomControl and no position gives the
            // minimized definition followed by "map.addControl(new NumericalZoomControl());".
            StringBuilder sb = new StringBuilder();

            // Built-in and IGControl controls have no text, so nothing is written before the call.
            if (!string.IsNullOrEmpty(text))
            {
                sb.Append(text);
            }

            // The parenthesis is left open so the optional position argument can follow js inside
            // the same call.
            sb.AppendFormat("{0}.addControl({1}", source, js);


            // Writes position.where exactly as it is, followed by the width and height of
            // position.size wrapped in a new GSize.
            if (position != null)
            {
                sb.AppendFormat(", new GControlPosition({0}, new GSize({1}, {2}))", position.where, position.size.width, position.size.height);
            }
            // Closes the addControl call on both paths, with or without a position.
            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <param name="built">The built.</param>
        /// <returns></returns>
        internal static string GetControl(preBuilt built)
        {
            // The "F" format gives the member name, e.g. "ScaleControl".
            string s = built.ToString("F");
            // Adds "G" unless it is already there. ScaleControl becomes "GScaleControl", while
            // GOverviewMapControl stays as it is.
            return s.StartsWith("G") ? s : "G" + s;
        }


        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <param name="built">The built.</param>
        /// <returns></returns>
        static string GetControl(Enum built)
        {
            // No prefix is added here, which keeps the extra controls' names equal to the function
            // names declared in their scripts.
            return built.ToString("F");
        }

        #endregion

        #region GMB - extraBuilt javascript controls

// ReSharper disable InconsistentNaming
        const string sTextualZoomControl = @"
            function TextualZoomControl() {
            }
            TextualZoomControl.prototype = new GControl();

            TextualZoomControl.prototype.initialize = function(map) {
              var container = document.createElement('div');

              var zoomInDiv = document.createElement('div');
              this.setButtonStyle_(zoomInDiv);
              container.appendChild(zoomInDiv);
              zoomInDiv.appendChild(document.createTextNode('Zoom In'));
              GEvent.addDomListener(zoomInDiv, 'click', function() {
                map.zoomIn();
              });

              var zoomOutDiv = document.createElement('div');
              this.setButtonStyle_(zoomOutDiv);
              container.appendChild(zoomOutDiv);
              zoomOutDiv.appendChild(document.createTextNode('Zoom Out'));
              GEvent.addDomListener(zoomOutDiv, 'click', function() {
                map.zoomOut();
              });

              map.getContainer().appendChild(container);
              return container;
            };

            TextualZoomControl.prototype.getDefaultPosition = function() {
              return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(7, 7));
            };

            TextualZoomControl.prototype.setButtonStyle_ = function(button) {
              button.style.textDecoration = 'underline';
              button.style.color = '#0000cc';
              button.style.backgroundColor = 'white';
              button.style.font = 'small Arial';
              button.style.border = '1px solid black';
              button.style.padding = '2px';
              button.style.marginBottom = '3px';
              button.style.textAlign = 'center';
              button.style.width = '6em';
              button.style.cursor = 'pointer';
            };
            ";

        /// <summary>
        /// Shows the map centre in a bordered box and rewrites it on every 'move' event. Clicking
        /// the box opens a prompt with the shown text, after removing the first "(" and the first
        /// ")". The C# doubled quotes become single quote characters in the script.
        /// </summary>
        const string sTextualCoordinatesControl = @"
            function TextualCoordinatesControl() {
            }

            TextualCoordinatesControl.prototype = new GControl();

            TextualCoordinatesControl.prototype.initialize = function(map) {
              var container = document.createElement('div');
                
              var Coordinates = document.createElement('div');
            
              Coordinates.onclick = function(){ 
                    return prompt("""", this.innerHTML.replace(""("","""").replace("")"",""""));
                } ;

              this.setButtonStyle_(Coordinates);
              container.appendChild(Coordinates);
              
              Coordinates.innerHTML = map.getCenter().toString();
              
              GEvent.addListener(map, 'move', function() {
                var center = map.getCenter();
                Coordinates.innerHTML = center.toString();
              });

              map.getContainer().appendChild(container);
              return container;
            } ;

            TextualCoordinatesControl.prototype.getDefaultPosition = function() {
              return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(7, 7));
            } ;

            TextualCoordinatesControl.prototype.setButtonStyle_ = function(button) {
              button.style.color = '#000000';
              button.style.backgroundColor = 'white';
              button.style.font = 'small Arial';
              button.style.border = '1px solid black';
              button.style.padding = '2px';
              button.style.margin = '3px';
              button.style.textAlign = 'center';
              button.style.fontWeight = 'bold';
              button.style.cursor = 'pointer';
            } ;
            ";
            
        /// <summary>
        /// Starts with the map centre, then shows the point of each map click. Clicks that give no
        /// point leave the text unchanged. Clicking the box opens the same prompt as the
        /// coordinates control.
        /// </summary>
        const string sTextualOnClickCoordinatesControl = @"
            function TextualOnClickCoordinatesControl() {
            }

            TextualOnClickCoordinatesControl.prototype = new GControl();

            TextualOnClickCoordinatesControl.prototype.initialize = function(map) {
              var container = document.createElement('div');
                
              var Coordinates = document.createElement('div');

              Coordinates.onclick = function(){ 
                    return prompt("""", this.innerHTML.replace(""("","""").replace("")"",""""));
                } ;

              this.setButtonStyle_(Coordinates);
              container.appendChild(Coordinates);
              
              Coordinates.innerHTML = map.getCenter().toString();
              
              GEvent.addListener(map, 'click', function(marker, point) {
                if (point && (point!='undefined'))
                    Coordinates.innerHTML = point.toString();
              });

              map.getContainer().appendChild(container);
              return container;
            };

            TextualOnClickCoordinatesControl.prototype.getDefaultPosition = function() {
              return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(7, 7));
            };

            TextualOnClickCoordinatesControl.prototype.setButtonStyle_ = function(button) {
              button.style.color = '#000000';
              button.style.backgroundColor = 'white';
              button.style.font = 'small Arial';
              button.style.border = '1px solid black';
              button.style.padding = '2px';
              button.style.margin = '3px';
              button.style.textAlign = 'center';
              button.style.fontWeight = 'bold';
              button.style.cursor = 'pointer';
            };
            ";

        /// <summary>
        /// Places a "+" in the marker mouse-target pane and moves it on each 'move' event to the
        /// centre pixel shifted by 6 left and 12 up. For example, centre pixel (250, 200) gives
        /// left 244px and top 188px. getDefaultPosition reads this.map_, which is set only in
        /// initialize.
        /// </summary>
        const string sMarkCenter = @"
            function MarkCenter() {
            }

            MarkCenter.prototype = new GControl();

            MarkCenter.prototype.initialize = function(map) {
              this.map_ = map;

              var div = document.createElement('div');
              this.div_ = div;

              div.appendChild(document.createTextNode('+'));

              map.getPane(G_MAP_MARKER_MOUSE_TARGET_PANE).appendChild(div);

              GEvent.addListener(map, 'move', function() {
                var c = map.fromLatLngToDivPixel(map.getCenter());
                div.style.left = (c.x - 6) + 'px';
                div.style.top = (c.y - 12) + 'px';
              });


              this.setStyle_(div);
              this.setCenter_();
              return div;
            } ;

            MarkCenter.prototype.setStyle_ = function(button) {
              button.style.textAlign = 'center';
              button.style.cursor = 'crosshair';
              button.style.fontSize = '24px';
            } ;

            MarkCenter.prototype.setCenter_ = function() {
              var c = this.map_.fromLatLngToDivPixel(this.map_.getCenter());

              this.div_.style.left = c.x + 'px';
              this.div_.style.top = c.y + 'px';
            } ;

            MarkCenter.prototype.getDefaultPosition = function() {
              var c = this.map_.fromLatLngToDivPixel(this.map_.getCenter());

              return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(c.x - 6, c.y - 12));
            } ;
            ";

        /// <summary>
        /// Two buttons show the zoom level that a click leads to. The next level stops at 17 and
        /// the previous level stops at 0: zoom 17 shows 17 and 16, and zoom 0 shows 1 and 0. Each
        /// click zooms first and then reads getZoom again. It removes each button's first child and
        /// appends the new numbers. zoomOutDiv is used in the zoom-in handler before its var line,
        /// which works because the handler only runs on a later click.
        /// </summary>
        const string sNumericalZoomControl = @"
            function NumericalZoomControl() {
            }
            NumericalZoomControl.prototype = new GControl();

            NumericalZoomControl.prototype.initialize = function(map) {
              var container = document.createElement('div');
                var currentZoom = map.getZoom();
                var nextZoom = currentZoom <17 ? currentZoom + 1 : currentZoom;
                var previousZoom = currentZoom >0 ? currentZoom - 1 : currentZoom;


              var zoomInDiv = document.createElement('div');
              this.setButtonStyle_(zoomInDiv);
              container.appendChild(zoomInDiv);

              zoomInDiv.appendChild(document.createTextNode(nextZoom));
              GEvent.addDomListener(zoomInDiv, 'click', function() {
                map.zoomIn();
                zoomInDiv.removeChild(zoomInDiv.firstChild);
                zoomOutDiv.removeChild(zoomOutDiv.firstChild);
                var currentZoom = map.getZoom();
                var nextZoom = currentZoom <17 ? currentZoom + 1 : currentZoom;
                var previousZoom = currentZoom >0 ? currentZoom - 1 : currentZoom;
                zoomInDiv.appendChild(document.createTextNode(nextZoom));
                zoomOutDiv.appendChild(document.createTextNode(previousZoom));
              });

              var zoomOutDiv = document.createElement('div');
              this.setButtonStyle_(zoomOutDiv);
              container.appendChild(zoomOutDiv);
              zoomOutDiv.appendChild(document.createTextNode(previousZoom));
              GEvent.addDomListener(zoomOutDiv, 'click', function() {
                map.zoomOut();
                zoomInDiv.removeChild(zoomInDiv.firstChild);
                zoomOutDiv.removeChild(zoomOutDiv.firstChild);
                var currentZoom = map.getZoom();
                var nextZoom = currentZoom <17 ? currentZoom + 1 : currentZoom;
                var previousZoom = currentZoom >0 ? currentZoom - 1 : currentZoom;
                zoomInDiv.appendChild(document.createTextNode(nextZoom));
                zoomOutDiv.appendChild(document.createTextNode(previousZoom));
              });

              map.getContainer().appendChild(container);
              return container;
            };

            NumericalZoomControl.prototype.getDefaultPosition = function() {
              return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(7, 7));
            };

            NumericalZoomControl.prototype.setButtonStyle_ = function(button) {
              button.style.textDecoration = 'underline';
              button.style.color = '#0000cc';
              button.style.backgroundColor = 'white';
              button.style.font = 'small Arial';
              button.style.border = '1px solid black';
              button.style.padding = '2px';
              button.style.marginBottom = '3px';
              button.style.textAlign = 'center';
              button.style.width = '2em';
              button.style.cursor = 'pointer';
            };
            ";
            
        /// <summary>
        /// Unlike the enum-based controls, this returns only the class definition and no addControl
        /// call, so the caller decides where it goes. The constructor argument is optional, and any
        /// falsy message is replaced by 'loading'. The box anchors at the top right with a 7 by 7
        /// offset.
        /// </summary>
        public static string GetGMapsUpdateProgressControl()
        {
            return GMapHelper.Minimize(@"
            function GMapsUpdateProgressControl(_updateProgressMessage) {
                this.updateProgressMessage = _updateProgressMessage ? _updateProgressMessage : 'loading';
            }
            
            GMapsUpdateProgressControl.prototype = new GControl();

            GMapsUpdateProgressControl.prototype.initialize = function(map) {
              var container = document.createElement('div');

              var updateProgress = document.createElement('div');
              this.setButtonStyle_(updateProgress);
              container.appendChild(updateProgress);
              updateProgress.innerHTML = this.updateProgressMessage;
              map.getContainer().appendChild(container);
              return container;
            } ;

            GMapsUpdateProgressControl.prototype.getDefaultPosition = function() {
              return new GControlPosition(G_ANCHOR_TOP_RIGHT, new GSize(7, 7));
            } ;

            GMapsUpdateProgressControl.prototype.setButtonStyle_ = function(button) {
              button.style.textDecoration = 'blink';
              button.style.fontWeight = 'bold';
              button.style.color = 'black';
              button.style.backgroundColor = 'white';
              button.style.font = 'small Arial';
              button.style.border = '1px solid black';
              button.style.padding = '2px';
              button.style.marginBottom = '3px';
              button.style.textAlign = 'center';
            } ;       
            ", true);
        }

        // ReSharper restore InconsistentNaming

        private static string ExtraBuiltText(extraBuilt built)
        {
            // Stays empty for any value the switch does not list, so an unlisted enum value passes
            // an empty script to Minimize.
            string js = string.Empty;

            switch (built)
            {
                case extraBuilt.TextualZoomControl:
                    js = sTextualZoomControl;
                    break;
                case extraBuilt.TextualCoordinatesControl:
                    js = sTextualCoordinatesControl;
                    break;
                case extraBuilt.TextualOnClickCoordinatesControl:
                    js = sTextualOnClickCoordinatesControl;
                    break;
                case extraBuilt.MarkCenter:
                    js = sMarkCenter;
                    break;
                case extraBuilt.NumericalZoomControl:
                    js = sNumericalZoomControl;
                    break;
            }

            // Every definition goes through GMapHelper.Minimize with the same true flag as the
            // progress control.
            return GMapHelper.Minimize(js, true);
        }

        #endregion
    }
}

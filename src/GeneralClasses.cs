/*
 * Turns sizes, marker options and tile-layer lists into browser script fragments. GSize writes its
 * two numbers as "w,h", either bare or wrapped in new GSize. GScreenSize writes a new GScreenSize
 * call whose unit arguments depend on whether the units are set. GMarkerOptions fills a JSON
 * collection through GetProperties. LabeledMarkerOptions reuses that step and adds label fields.
 * Icon scripts go into a separate builder owned by the caller. GTileLayerArray writes each layer's
 * script, then one variable that lists the layer IDs.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using Subgurim.Helpers;
using Subgurim.Web;

#endregion


namespace Subgurim.Controles
{    
    #region GSize

    /// <summary>
    /// Summary description for GSize.
    /// </summary>
    [Serializable]
    public class GSize
    {
        #region Fields

        /// <summary>
        /// Both values are in pixels and default to 0 when the parameterless constructor is used.
        /// </summary>
        double _height;
        double _width;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the width expressed in pixels.
        /// </summary>
        /// <value>The width.</value>
        public double width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Gets or sets the height expressed in pixels.
        /// </summary>
        /// <value>The height.</value>
        public double height
        {
            get { return _height; }
            set { _height = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GSize"/> class.
        /// </summary>
        public GSize()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GSize"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public GSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Both numbers use the same culture object and are joined by a comma, e.g. width 10
            // and height 20 give "10,20".
            return width.ToString(GMapHelper.UsCulture) + "," + height.ToString(GMapHelper.UsCulture);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="param">The param (new: new GSize(x, y))</param>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public string ToString(string param)
        {
            // Lower-casing makes "new" case-insensitive, so "NEW" also matches. A null param
            // throws a NullReferenceException here.
            string s = param.ToLower();
            switch (s)
            {
                case "new":
                    // For example, width 0 and height -30 give "new GSize(0,-30)".
                    return string.Format("new GSize({0})", ToString());
                default:
                    // Any other word falls back to the bare "w,h" form.
                    return ToString();
            }
        }

        #endregion
    }
    #endregion
   
    #region GScreenSize
    /// <summary>
    /// Summary description for GScreenSize.
    /// </summary>
    [Serializable]
    public class GScreenSize : GSize
    {
        #region Fields

        /// <summary>
        /// Both unit fields start at the enum default. The two-argument constructor leaves them
        /// there.
        /// </summary>
        private unitEnum _xunits;
        private unitEnum _yunits;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the units of the width.
        /// </summary>
        /// <value>The x units.</value>
        public unitEnum xunits
        {
            get { return _xunits; }
            set { _xunits = value; }
        }

        /// <summary>
        /// Gets or sets the units of the height.
        /// </summary>
        /// <value>The y units.</value>
        public unitEnum yunits
        {
            get { return _yunits; }
            set { _yunits = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GScreenSize"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public GScreenSize(double width, double height)
            : base(width, height)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GScreenSize"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="xunits">The x units.</param>
        /// <param name="yunits">The y units.</param>
        public GScreenSize(double width, double height, unitEnum xunits, unitEnum yunits)
            : base(width, height)
        {
            this.xunits = xunits;
            this.yunits = yunits;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            MethodAttributesCollection collection = new MethodAttributesCollection();
            // Width and height are always passed and typed as double.
            collection.Add(width, typeof(double));
            collection.Add(height, typeof(double));
            // Each unit is passed with a condition that is true only when it is not unitEnum.none,
            // and it is typed as string.
            collection.Add(xunits, xunits != unitEnum.none, typeof(string));
            collection.Add(yunits, yunits != unitEnum.none, typeof(string));

            // The collection's string form goes directly after "new GScreenSize".
            return string.Format("new GScreenSize{0}", collection);
        }

        #endregion
    }
    #endregion    
    
    #region GMarkerOptions
    /// <summary>
    /// Summary description for GMarkerOptions.
    /// </summary>
    [Serializable]
    public class GMarkerOptions
    {
        #region Fields

        private bool _bouncy;
        /// <summary>
        /// Defaults to 1. It is only passed with a true condition when draggable is set.
        /// </summary>
        private int _bounceGravity = 1;
        /// <summary>
        /// Defaults to true. GetProperties pairs clickable with !clickable, so that condition is
        /// true only after clickable is turned off.
        /// </summary>
        private bool _clickable = true;
        private bool _dragCrossMove;
        private bool _draggable;
        /// <summary>
        /// Null by default. When it is null, GetProperties adds no icon entry.
        /// </summary>
        private GIcon _icon;
        private string _title = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public GIcon icon
        {
            get { return _icon; }
            set { _icon = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GMarkerOptions"/> is clickable.
        /// </summary>
        /// <value><c>true</c> if clickable; otherwise, <c>false</c>.</value>
        public bool clickable
        {
            get { return _clickable; }
            set { _clickable = value; }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GMarkerOptions"/> is draggable.
        /// </summary>
        /// <value><c>true</c> if draggable; otherwise, <c>false</c>.</value>
        public bool draggable
        {
            get { return _draggable; }
            set { _draggable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [drag cross move].
        /// </summary>
        /// <value><c>true</c> if [drag cross move]; otherwise, <c>false</c>.</value>
        public bool dragCrossMove
        {
            get { return _dragCrossMove; }
            set { _dragCrossMove = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the marker bounces when it is dropped after dragging.
        /// </summary>
        /// <value><c>true</c> if bouncy; otherwise, <c>false</c>.</value>
        public bool bouncy
        {
            get { return _bouncy; }
            set { _bouncy = value; }
        }

        /// <summary>
        /// Gets or sets the gravity.
        /// </summary>
        /// <value>The bounce gravity.</value>
        public int bounceGravity
        {
            get { return _bounceGravity; }
            set { _bounceGravity = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GMarkerOptions"/> class.
        /// </summary>
        public GMarkerOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        public GMarkerOptions(GIcon icon)
        {
            this.icon = icon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="clickable">if set to <c>true</c> [clickable].</param>
        public GMarkerOptions(GIcon icon, bool clickable)
        {
            this.icon = icon;
            this.clickable = clickable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="title">The title.</param>
        public GMarkerOptions(GIcon icon, string title)
        {
            this.icon = icon;
            this.title = title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="clickable">if set to <c>true</c> [clickable].</param>
        /// <param name="title">The title.</param>
        public GMarkerOptions(GIcon icon, bool clickable, string title)
        {
            this.icon = icon;
            this.clickable = clickable;
            this.title = title;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="sbIcono">Icon</param>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public virtual string ToString(ref StringBuilder sbIcono)
        {
            JSONCollection jsonCollection = new JSONCollection();

            // The icon's script is appended to the caller's sbIcono, and the returned text carries
            // only options. The ref parameter is never reassigned here.
            GetProperties(jsonCollection, sbIcono);

            // The returned string is the collection's text.
            return jsonCollection.ToString();
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="jsonCollection">The json collection.</param>
        /// <param name="sbIcono">The sb icono.</param>
        protected void GetProperties(JSONCollection jsonCollection, StringBuilder sbIcono)
        {
            // Each option is paired with a condition. For clickable, the condition is true only
            // when it differs from its default of true. For title, it is true only when the title
            // is non-empty.
            jsonCollection.Add("clickable", clickable, !clickable, typeof(bool));
            jsonCollection.Add("title", title, !string.IsNullOrEmpty(title), typeof(string));
            // The four drag-related entries all take draggable as their condition, so
            // dragCrossMove, bouncy and bounceGravity are paired with a false condition whenever
            // the marker is not draggable.
            jsonCollection.Add("draggable", draggable, draggable, typeof(bool));
            jsonCollection.Add("dragCrossMove", dragCrossMove, draggable, typeof(bool));
            jsonCollection.Add("bouncy", bouncy, draggable, typeof(bool));
            jsonCollection.Add("bounceGravity", bounceGravity, draggable);
            
            // Both the icon and the caller's builder must be present. If sbIcono is null, the icon
            // is left out entirely, even when it is set.
            if (icon != null && sbIcono != null)
            {
                // The icon's full script goes to the caller's builder, which must reach the page
                // before these options are used, because the options refer to it only by ID.
                sbIcono.Append(icon.ToString());
                // Only the icon's ID goes into the options.
                jsonCollection.Add("icon", icon.ID);
            }
        }

        #endregion
    }
    #endregion

    #region LabeledMarkerOptions
    /// <summary>
    /// Summary description for LabeledMarkerOptions.
    /// </summary>
    [Serializable]
    public class LabeledMarkerOptions : GMarkerOptions
    {
        #region Fields

        /// <summary>
        /// The label fields are all null by default and are used only by this class's ToString.
        /// </summary>
        private string _labelText;
        private string _labelClass;
        /// <summary>
        /// When set, the offset is written as "new GSize(x,y)", e.g. an offset of (0, -30) gives
        /// "new GSize(0,-30)".
        /// </summary>
        private GSize _labelOffset;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the labelText property.
        /// </summary>
        /// <value>The text in the marker's labelText.</value>
        public string labelText
        {
            get { return _labelText; }
            set { _labelText = value; }
        }

        /// <summary>
        /// Gets or sets the labelClass.
        /// </summary>
        /// <value>The labelClass, or CSS class, applied to both the markers labelText. This is used if you want to make major styling changes, or move the label as if it were part of the marker's image.</value>
        public string labelClass
        {
            get { return _labelClass; }
            set { _labelClass = value; }
        }

        /// <summary>
        /// Gets or sets the labelOffset.
        /// </summary>
        /// <value>The offset of the labelText relative to the marker's normal position. The offset is measured in pixels, with a positive x value specifying a rightwards shift, and a positive y value specifying a downwards shift.</value>
        public GSize labelOffset
        {
            get { return _labelOffset; }
            set { _labelOffset = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        public LabeledMarkerOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="labelText">The labelText.</param>
        public LabeledMarkerOptions(string labelText)
        {
            this.labelText = labelText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="labelText">The labelText.</param>
        /// <param name="labelClass">The labelClass.</param>
        public LabeledMarkerOptions(string labelText, string labelClass)
            : this(labelText)
        {
            this.labelClass = labelClass;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="labelText">The labelText.</param>
        /// <param name="labelClass">The labelClass.</param>
        /// <param name="labelOffset">The labelOffset.</param>
        public LabeledMarkerOptions(string labelText, string labelClass, GSize labelOffset)
            : this(labelText, labelClass)
        {
            this.labelOffset = labelOffset;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        public LabeledMarkerOptions(GIcon icon)
            : base(icon)
        {
            this.icon = icon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="clickable">if set to <c>true</c> [clickable].</param>
        public LabeledMarkerOptions(GIcon icon, bool clickable)
            : base(icon, clickable)
        {
            this.icon = icon;
            this.clickable = clickable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="title">The title.</param>
        public LabeledMarkerOptions(GIcon icon, string title)
            : base(icon, title)
        {
            this.icon = icon;
            this.title = title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledMarkerOptions"/> class.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <param name="clickable">if set to <c>true</c> [clickable].</param>
        /// <param name="title">The title.</param>
        public LabeledMarkerOptions(GIcon icon, bool clickable, string title)
            : base(icon, clickable, title)
        {
            this.icon = icon;
            this.clickable = clickable;
            this.title = title;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="sbIcono">Icon</param>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString(ref StringBuilder sbIcono)
        {
            // Fills the same base entries through GetProperties first, so a labelled marker keeps
            // the base options and the icon handling.
            JSONCollection jsonCollection = new JSONCollection();
            
            GetProperties(jsonCollection, sbIcono);
            // Label text and class are each paired with a condition that is true only when they
            // are non-empty.
            jsonCollection.Add("labelText", labelText, !string.IsNullOrEmpty(labelText), typeof(string));
            jsonCollection.Add("labelClass", labelClass, !string.IsNullOrEmpty(labelClass), typeof(string));
            // A null offset adds no labelOffset entry.
            if (labelOffset!=null)
            {
                jsonCollection.Add("labelOffset", labelOffset.ToString("new"));
            }
            
            // The icon script still goes only to sbIcono. The returned string is the collection's
            // text.
            return jsonCollection.ToString();
        }
        #endregion
    }
    #endregion

    #region GTileLayerArray
    /// <summary>
    /// Summary description for GTileLayerArray.
    /// </summary>
    [Serializable]
    public class GTileLayerArray : List<GTileLayer>
    {
        #region Fields

        /// <summary>
        /// Empty until the ID getter first runs, or until the setter assigns a value.
        /// </summary>
        private string _ID = string.Empty;


        #endregion



        #region Properties

        /// <summary>
        /// The name of the javascript variable that holds the array.
        /// </summary>
        /// <value>The ID.</value>
        public string ID
        {
            get
            {
                // On first read an empty ID is replaced by "GTileLayerArray_" plus
                // GMapHelper.GUniqueID, and that value is kept for every later read. An ID set to
                // null or empty is regenerated on the next read.
                if (string.IsNullOrEmpty(_ID))
                {
                    _ID = "GTileLayerArray_" + GMapHelper.GUniqueID;
                }
                return _ID; 
            }
            set { _ID = value; }
        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GTileLayerArray"/> class.
        /// </summary>
        public GTileLayerArray()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            var ac = new AdvancedCollection();

            // The start, end and separator set here make the collection use "[" and "]" with
            // commas for the array of layer IDs.
            ac.StartOfCollection = "[";
            ac.EndOfCollection = "]";
            ac.NameValuesSeparator = ",";

            // Each layer's own script is appended before the variable line, so every layer ID the
            // array lists has already been defined when the array is built.
            foreach (GTileLayer gtl in this)
            {
                sb.Append(gtl);
                ac.Add(gtl.ID);
            }
            
            // Reading ID here fixes the variable name if it was not set before. An empty list
            // still produces this single var statement, with nothing added to the collection.
            sb.AppendFormat("var {0} = {1};", ID, ac);
            
            return sb.ToString();
        }
        #endregion
    }
    #endregion
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace Subgurim.Controles
{
    /// <summary>
    /// GSkyMap displays a map of the planets inside GMap in a div of CSS style width and height with various tools to interact with the user
    /// </summary>
    [DefaultProperty("Key"), DefaultEvent("Click"), ToolboxData("<{0}:GSkyMap runat=server></{0}:GSkyMap>")]
    public class GSkyMap : GMap
    {
        /// <summary>
        /// Allows you to change the type of map being displayed.
        /// </summary>
        [Bindable(true),
        Category("GoogleMaps.Subgurim.NET"),
        Description("Select one of the many map types"),
        TypeConverter(typeof(GSkyMapType.GTypes)),
        ]
        public GSkyMapType.GTypes mapType
        {
            get { return ViewState[MapTypeViewstateKey] != null ? (GSkyMapType.GTypes)ViewState[MapTypeViewstateKey] : GSkyMapType.GTypes.Sky_Visible; }
            set { ViewState[MapTypeViewstateKey] = value; }
        }

        /// <summary>
        /// Construye una revisión de la clase.
        /// </summary>
        public GSkyMap() : base() { }

        /// <summary>
        /// Crea una instancia de la clase GSkyMap indicando su valor Map_Id.
        /// </summary>
        public GSkyMap(string GMap_Id)
            : base(GMap_Id)
        { }

        /// <summary>
        /// Add an Google Maps API type of map
        /// </summary>
        public override void Add(GMapType.GTypes maptype)
        {
            addMapType(maptype);
        }

        /// <summary>
        /// Add an Google Maps API type of map
        /// </summary>
        public override void addMapType(GMapType.GTypes maptype)
        {
            throw new Exception("A GMapType cannot be added to a GSkyMap. You must add a GSkyMapType");
        }

        /// <summary>
        /// Add an Google Maps API type of map
        /// </summary>
        public virtual void Add(GSkyMapType.GTypes maptype)
        {
            addMapType(maptype);
        }

        /// <summary>
        /// Add an Google Maps API type of map
        /// </summary>
        public virtual void addMapType(GSkyMapType.GTypes maptype)
        {
            if (this.mapTypes.Count == 0)
            {
                this.mapTypes = new Dictionary<string, string>();
            }
            this.mapTypes[maptype.ToString()] = GSkyMapType.getType(maptype);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace Subgurim.Controles
{
    /// <summary>
    /// GMarsMap displays a map of Google Mars inside GMap in a div of CSS style width and height with various tools to interact with the user
    /// </summary>
    [DefaultProperty("Key"), DefaultEvent("Click"), ToolboxData("<{0}:GMarsMap runat=server></{0}:GMarsMap>")]
    public class GMarsMap : GMap
    {

        /// <summary>
        /// Allows you to change the type of map being displayed.
        /// </summary>
        [Bindable(true),
        Category("GoogleMaps.Subgurim.NET"),
        Description("Select one of the many map types"),
        TypeConverter(typeof(GMarsMapType.GTypes)),
        ]
        public GMarsMapType.GTypes mapType
        {
            get { return ViewState[MapTypeViewstateKey] != null ? (GMarsMapType.GTypes)ViewState[MapTypeViewstateKey] : GMarsMapType.GTypes.Mars_Visible; }
            set { ViewState[MapTypeViewstateKey] = value; }
        }

        /// <summary>
        /// Construye una revisión de la clase.
        /// </summary>
        public GMarsMap() : base() { mapType = GMarsMapType.GTypes.Mars_Visible; }

        /// <summary>
        /// Crea una instancia de la clase GMarsMap indicando su valor Map_Id.
        /// </summary>
        public GMarsMap(string GMap_Id)
            : base(GMap_Id)
        { mapType = GMarsMapType.GTypes.Mars_Visible; }

        public override void Add(GMapType.GTypes maptype)
        {
            addMapType(maptype);
        }


        public override void addMapType(GMapType.GTypes maptype)
        {
            throw new System.Exception("A GMapType cannot be added to a GMarsMap. You must add a GMarsMapType");
        }

        public virtual void Add(GMarsMapType.GTypes maptype)
        {
            addMapType(maptype);
        }

        public virtual void addMapType(GMarsMapType.GTypes maptype)
        {
            if (this.mapTypes.Count == 0)
            {
                this.mapTypes = new Dictionary<string, string>();
            }
            this.mapTypes[maptype.ToString()] = GMarsMapType.getType(maptype);
        }
    }
}

/*
 * A map control restricted to moon map types. The chosen type lives in view state, so it survives
 * postbacks. Both overloads that take an ordinary map type throw, so only moon types can be
 * registered into the inherited map-type collection, which is keyed by enum name.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using Subgurim.Web;

using System.Collections.Generic;

namespace Subgurim.Controles
{
    [DefaultProperty("Key")]
    [ToolboxData("<{0}:GMoonMap runat=server></{0}:GMoonMap>")]
    [DefaultEvent("Click")]
    public class GMoonMap : GMap
    {
        /// <summary>
        /// Define what map type does the applet must show when it is loaded
        /// </summary>
        [Category("GoogleMaps.Subgurim.NET"),
        Description("Select one of the many map types"),
        TypeConverter(typeof(GMoonMapType.GTypes)),
        Bindable(true)]
        public GMoonMapType.GTypes mapType
        {
            get
            {
                // When nothing is stored, the visible moon type is the default.
                if (this.ViewState[MapTypeViewstateKey] != null)
                { return (GMoonMapType.GTypes)this.ViewState[MapTypeViewstateKey]; }
                else { return GMoonMapType.GTypes.Moon_Visible; }
            }
            set
            {
                this.ViewState[MapTypeViewstateKey] = value;
            }
        }
      

        public GMoonMap() : base() 
        {
            // Stored so that the map script, which reads the base map type, starts on this default.
            mapType = GMoonMapType.GTypes.Moon_Visible;
        }

        public GMoonMap(string GMap_Id)
            : base(GMap_Id)
        {
            mapType = GMoonMapType.GTypes.Moon_Visible;
        }

        public override void Add(GMapType.GTypes maptype)
        {
            // This overload also ends in the throwing addMapType below, so an ordinary type is
            // refused whichever method is called.
            addMapType(maptype);
        }

        public override void addMapType(GMapType.GTypes maptype)
        {
            throw new Exception("A GMapType cannot be added to a GMoonMap. You must add a GMoonMapType");
        }

        public virtual void Add(GMoonMapType.GTypes maptype)
        {
            addMapType(maptype);
        }

        public virtual void addMapType(GMoonMapType.GTypes maptype)
        {
            // An empty collection is replaced with a new dictionary before the first moon type is
            // added.
            if (mapTypes.Count == 0)
            {
                mapTypes = new Dictionary<string, string>();
            }
            // Adding the same type twice just overwrites its entry. For example, Moon_Elevation is
            // stored under key "Moon_Elevation" with value "G_MOON_ELEVATION_MAP".
            mapTypes[maptype.ToString()] = GMoonMapType.getType(maptype);
        }

    }
}

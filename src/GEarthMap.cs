/*
 * A map control whose map types come from GEarthMapType. mapType hides the base property and keeps
 * its value in ViewState. The GMapType overloads of Add and addMapType always throw, which leaves
 * the GEarthMapType overloads as the way to fill the inherited mapTypes dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;

namespace Subgurim.Controles
{
    [DefaultEvent("Click")]
    [DefaultProperty("Key")]
    [ToolboxData("<{0}:GEarthMap runat=server></{0}:GEarthMap>")]
    public class GEarthMap : GMap
    {
        #region GEarthMapTypes
        [Description("Select one of the many map types")]
        [TypeConverter(typeof(GEarthMapType.GTypes))]
        [Category("GoogleMaps.Subgurim.NET")]
        [Bindable(true)]
        public new GEarthMapType.GTypes mapType
        {
            // Reads the ViewState entry under the inherited key and falls back to Satellite3D when
            // nothing has been stored.
            get
            {
                if (this.ViewState[MapTypeViewstateKey] != null)
                {
                    return (GEarthMapType.GTypes)this.ViewState[MapTypeViewstateKey];
                }
                return GEarthMapType.GTypes.Satellite3D;
            }
            set
            {
                this.ViewState[MapTypeViewstateKey] = value;
            }
        }

        #endregion
        #region Constructors

        public GEarthMap()
        {
        }

        public GEarthMap(string GMap_Id)
            : base(GMap_Id)
        {
        }

        #endregion

        #region public Add
        /// <summary>
        /// [Overload]
        /// </summary>
        /// <param name="maptype"></param>
        public override void Add(GMapType.GTypes maptype)
        {
            addMapType(maptype);
        }
        /// <summary>
        /// Add(GMapType.GTypes) routes here too, so any plain map type is rejected with an
        /// exception.
        /// </summary>
        public override void addMapType(GMapType.GTypes maptype)
        {
            throw new Exception("A GMapType cannot be added to a GEarthMap. You must add a GEarthMapType");
        }

        /// <summary>
        /// [Overload]
        /// </summary>
        /// <param name="maptype"></param>
        public virtual void Add(GEarthMapType.GTypes maptype)
        {
            addMapType(maptype);
        }
        /// <summary>
        /// Keyed by the enum name, so adding the same type twice keeps one entry holding the latest
        /// value. An empty dictionary is first replaced by a fresh one.
        /// </summary>
        public virtual void addMapType(GEarthMapType.GTypes maptype)
        {
            if (mapTypes.Count == 0) mapTypes = new Dictionary<string, string>();

            mapTypes[maptype.ToString()] = GEarthMapType.getType(maptype);
        }
        #endregion
    }
}

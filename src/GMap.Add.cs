#region Using directives

using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Configuration;
using GMaps.Classes.Helpers;
using Subgurim.Helpers;
using Subgurim.Web;
using System.Collections.Generic;
using Subgurim.Controls.GoogleMaps;

#endregion

namespace Subgurim.Controles
{
    public partial class GMap
    {
        /// <summary>
        /// Add an Instance of the GCustomCursor.
        /// </summary>
        /// <param name="customCursor">A GCustomCursor</param>
        public void Add(GCustomCursor customCursor)
        {
            addCustomCursor(customCursor);
        }

        /// <summary>
        /// Add an Instance of the GCustomCursor.
        /// </summary>
        /// <param name="customCursor">A GCustomCursor</param>
        public void addCustomCursor(GCustomCursor customCursor)
        {
            if (gCustomCursor == null)
            {
                gCustomCursor = new GCustomCursor();
            }
            gCustomCursor = customCursor;
        }

        /// <summary>
        /// Add an Instance of the control Class
        /// </summary>
        /// <param name="control">GControl</param>
        public void Add(GControl control)
        {
            addControl(control);
        }

        /// <summary>
        /// Add an Instance of the control Class
        /// </summary>
        /// <param name="control">GControl</param>
        public void addControl(GControl control)
        {
            if (GControls.Count == 0)
            {
                GControls = new Dictionary<string, GControl>();
            }
            GControls[control.name] = control;
        }

        /// <summary>
        /// Creates an Instance of a GListener.
        /// </summary>
        /// <param name="listener"></param>
        public void Add(GListener listener)
        {
            addListener(listener);
        }
        /// <summary>
        /// Creates an Instance of a GListener.
        /// </summary>
        public void Add(GListener.Event myEvent, string handler)
        {
            addListener(myEvent, handler);
        }

        /// <summary>
        /// Add a GListener. Can be defined Client-Side with an Ajax callback
        /// </summary>
        /// <param name="listener">GListener</param>
        public void addListener(GListener listener)
        {
            if (listeners.Count == 0)
            {
                listeners = new List<GListener>();
            }
            listeners.Add(listener);
        }

        /// <summary>
        /// Add a GListener. Can be defined Client-Side with an Ajax callback
        /// </summary>
        /// <param name="myEvent">GListener.event</param>
        /// <param name="handler">string</param>
        public void addListener(GListener.Event myEvent, string handler)
        {
            if (listeners.Count == 0)
            {
                listeners = new List<GListener>();
            }
            addListener(new GListener(GMap_Id, myEvent, handler));
        }

        /// <summary>
        /// Creates a new Google GeoXml instance
        /// </summary>
        public void Add(GGeoXml gGeoXML)
        {
            addGGeoXML(gGeoXML);
        }

        /// <summary>
        /// Adds a Google GeoXml
        /// </summary>
        public void addGGeoXML(GGeoXml gGeoXML)
        {
            if (gGeoXMLs.Count == 0)
            {
                gGeoXMLs = new List<GGeoXml>();
            }
            gGeoXMLs.Add(gGeoXML);
        }

        /// <summary>
        /// Creates a new CustomOverlay
        /// </summary>
        /// <param name="gCustomOverlay"></param>
        public void Add(GCustomOverlay gCustomOverlay)
        {
            addGCustomOverlay(gCustomOverlay);
        }

        public void addGCustomOverlay(GCustomOverlay gCustomOverlay)
        {
            if (customOverlays.Count == 0)
            {
                customOverlays = new List<GCustomOverlay>();
            }
            customOverlays.Add(gCustomOverlay);
        }

        /// <summary>
        /// Adds a StreetviewOverlay
        /// </summary>
        /// <param name="gStreetviewOverlay">GStreetviewOverlay</param>
        public void Add(GStreetviewOverlay gStreetviewOverlay)
        {
            AddGStreetviewOverlay(gStreetviewOverlay);
        }

        /// <summary>
        /// Adds a GStreetviewOverlay
        /// </summary>
        /// <param name="gStreetviewOverlay">GStreetviewOverlay</param>
        public void AddGStreetviewOverlay(GStreetviewOverlay gStreetviewOverlay)
        {
            var gCustomOverlay = new GCustomOverlay {text = gStreetviewOverlay.ToString()};
            addGCustomOverlay(gCustomOverlay);
        }

        /// <summary>
        /// Creates a new GMarker and then Add() it.
        /// </summary>
        /// <param name="gMarker"></param>
        public void Add(GMarker gMarker)
        {
            addGMarker(gMarker);
        }

        public void addGMarker(GMarker gMarker)
        {
            if (gMarkers.Count == 0)
            {
                gMarkers = new List<GMarker>();
            }
            gMarkers.Add(gMarker);
        }

        /// <summary>
        /// Creates a new GInfoWindow
        /// </summary>
        /// <param name="infoWindow"></param>
        public void Add(GInfoWindow infoWindow)
        {
            addInfoWindow(infoWindow);
        }

        public void addInfoWindow(GInfoWindow infoWindow)
        {
            if (gInfoWindows.Count == 0)
            {
                gInfoWindows = new List<GInfoWindow>();
            }
            gInfoWindows.Add(infoWindow);
        }

        /// <summary>
        /// Creates a new GShowMapBlowUp
        /// </summary>
        /// <param name="mapBlowUp">GShowMapBlowUp</param>
        public void Add(GShowMapBlowUp mapBlowUp)
        {
            addShowMapBlowUp(mapBlowUp);
        }
        public void addShowMapBlowUp(GShowMapBlowUp mapBlowUp)
        {
            if (gShowMapBlowUps.Count == 0)
            {
                gShowMapBlowUps = new List<GShowMapBlowUp>();
            }
            gShowMapBlowUps.Add(mapBlowUp);
        }

        /// <summary>
        /// Creates a new Tabs for InfoWindow
        /// </summary>
        /// <param name="infoWindowTabs">GInfoWindowTabs</param>
        public void Add(GInfoWindowTabs infoWindowTabs)
        {
            addInfoWindowTabs(infoWindowTabs);
        }
        /// <summary>
        /// Creates a new Tabs for InfoWindow
        /// </summary>
        /// <param name="infoWindowTabs">GInfoWindowTabs</param>
        public void addInfoWindowTabs(GInfoWindowTabs infoWindowTabs)
        {
            if (gInfoWindowTabs.Count == 0)
            {
                gInfoWindowTabs = new List<GInfoWindowTabs>();
            }
            gInfoWindowTabs.Add(infoWindowTabs);
        }

        /// <summary>
        /// Creates a new Polyline to the map.
        /// </summary>
        /// <param name="polyline">GPolyline</param>
        public void Add(GPolyline polyline)
        {
            addPolyline(polyline);
        }


        /// <summary>
        /// Creates a new Polyline to the map.
        /// </summary>
        /// <param name="polyline">GPolyline</param>
        public void addPolyline(GPolyline polyline)
        {
            if (polylines.Count == 0)
            {
                polylines = new List<GPolyline>();
            }
            polylines.Add(polyline);
        }

        /// <summary>
        /// Creates a new Polygon to the map.
        /// </summary>
        /// <param name="polygon">GPolygon</param>
        public void Add(GPolygon polygon)
        {
            addPolygon(polygon);
        }


        /// <summary>
        /// Adds a new Polygon to the map.
        /// </summary>
        /// <param name="polygon">GPolygon</param>
        public void addPolygon(GPolygon polygon)
        {
            if (polygons.Count == 0)
            {
                polygons = new List<GPolygon>();
            }
            polygons.Add(polygon);
        }

        /// <summary>
        /// Creates a new GroundOverlay
        /// </summary>
        /// <param name="groundOverlay">GGroundOverlay</param>
        public void Add(GGroundOverlay groundOverlay)
        {
            addGroundOverlay(groundOverlay);
        }

        /// <summary>
        /// Adds a new GroundOverlay
        /// </summary>
        /// <param name="groundOverlay">GGroundOverlay</param>
        public void addGroundOverlay(GGroundOverlay groundOverlay)
        {
            if (gGroundOverlays.Count == 0)
            {
                gGroundOverlays = new List<GGroundOverlay>();
            }
            gGroundOverlays.Add(groundOverlay);
        }

        /// <summary>
        /// Creates a new GScreenOverlay
        /// </summary>
        /// <param name="screenOverlay">GScreenOverlay</param>
        public void Add(GScreenOverlay screenOverlay)
        {
            addScreenOverlay(screenOverlay);
        }

        /// <summary>
        /// Adds a new GScreenOverlay
        /// </summary>
        /// <param name="screenOverlay">GScreenOverlay</param>
        public void addScreenOverlay(GScreenOverlay screenOverlay)
        {
            if (gScreenOverlays.Count == 0)
            {
                gScreenOverlays = new List<GScreenOverlay>();
            }
            gScreenOverlays.Add(screenOverlay);
        }

        /// <summary>
        /// Create a new TileLayerOverlay
        /// </summary>
        /// <param name="tileLayerOverlay">GTileLayerOverlay</param>
        public void Add(GTileLayerOverlay tileLayerOverlay)
        {
            addGTileLayerOverlay(tileLayerOverlay);
        }

        /// <summary>
        /// Adds a new TileLayerOverlay
        /// </summary>
        /// <param name="tileLayerOverlay">GTileLayerOverlay</param>
        public void addGTileLayerOverlay(GTileLayerOverlay tileLayerOverlay)
        {
            if (gTileLayerOverlays.Count == 0)
            {
                gTileLayerOverlays = new List<GTileLayerOverlay>();
            }
            gTileLayerOverlays.Add(tileLayerOverlay);
        }

        /// <summary>
        /// Create a new GLayer
        /// </summary>
        /// <param name="gLayer">GLayer</param>
        public void Add(GLayer gLayer)
        {
            addGLayer(gLayer);
        }

        /// <summary>
        /// Adds a new GLayer
        /// </summary>
        /// <param name="gLayer">GLayer</param>
        public virtual void addGLayer(GLayer gLayer)
        {
            if (gLayers.Count == 0)
            {
                gLayers = new Dictionary<string, GLayer>();
            }
            gLayers[gLayer.LayerID] = gLayer;
        }
        
        /// <summary>
        /// Creates a new GMove instance
        /// </summary>
        /// <param name="movement">GMove</param>
        public void Add(GMove movement)
        {
            addMovement(movement);
        }

        /// <summary>
        /// Creates a new GMove instance
        /// </summary>
        /// <param name="movement">GMove</param>
        public void addMovement(GMove movement)
        {
            if (movements.Count == 0)
            {
                movements = new List<GMove>();
            }
            movements.Add(movement);
        }


        /// <summary>
        /// Creates a new GMove instance
        /// </summary>
        /// <param name="deltaMiliseconds">int</param>
        /// <param name="goTo">GLatLng</param>
        public void addMovement(int deltaMiliseconds, GLatLng goTo)
        {
            GMove movement = new GMove(deltaMiliseconds, goTo);
            addMovement(movement);

        }

        /// <summary>
        /// Creates a new GMove instance
        /// </summary>
        /// <param name="x">int</param>
        /// <param name="y">int</param>
        /// <param name="deltaMiliseconds">int</param>
        public void addMovement(int deltaMiliseconds, int x, int y)
        {
            GMove movement = new GMove(deltaMiliseconds, x, y);
            addMovement(movement);
        }

        public void Add(GTravel travel)
        {
            addTravel(travel);
        }

        public void addTravel(GTravel travel)
        {
            if (travels.Count == 0)
            {
                travels = new List<GTravel>();
            }
            travels.Add(travel);
        }

        /// <summary>
        /// Creates a new GeoCoding instance.
        /// </summary>
        /// <param name="geocoding">GeoCoding</param>
        public void Add(GeoCoding geocoding)
        {
            addGeoCode(geocoding);
        }

        /// <summary>
        /// Creates a new GeoCoding instance.
        /// </summary>
        /// <param name="geocoding">GeoCoding</param>
        public void addGeoCode(GeoCoding geocoding)
        {
            if (geoCoding == null)
            {
                geoCoding = new GeoCoding();
            }
            geoCoding = geocoding;
        }

        /// <summary>
        /// Creates a new GDirection instance.
        /// </summary>
        /// <param name="direction">GDirection</param>
        public void Add(GDirection direction)
        {
            addGDirection(direction);
        }

        /// <summary>
        /// Creates a new GDirection instance.
        /// </summary>
        /// <param name="direction">GDirection</param>
        public void addGDirection(GDirection direction)
        {
            if (gDirection == null)
            {
                gDirection = new GDirection();
            }
            gDirection = direction;
        }

        /// <summary>
        /// Adds custom Javascript without the Inside flag
        /// </summary>
        /// <param name="customJavascript">string</param>
        public void Add(string customJavascript)
        {
            Add(customJavascript, false);
        }

        /// <summary>
        /// Adds custom Javascript, and sets the Inside propery.
        /// </summary>
        /// <param name="customJavascript">string</param>
        /// <param name="isInside">bool</param>
        public void Add(string customJavascript, bool isInside)
        {
            if (isInside)
            {
                addCustomInsideJavascript(customJavascript);
            }
            else
            {
                addCustomJavascript(customJavascript);
            }
        }

        /// <summary>
        /// Adds custom Javascript
        /// </summary>
        /// <param name="customJavascript">string</param>
        public void addCustomJavascript(string customJavascript)
        {
            if (customJS.Length == 0)
            {
                customJS = new StringBuilder();
            }
            customJS.Append(customJavascript);
        }

        /// <summary>
        /// Adds custom Inside Javascript
        /// </summary>
        /// <param name="customInsideJavascript">string</param>
        public void addCustomInsideJavascript(string customInsideJavascript)
        {
            if (customInsideJS.Length == 0)
            {
                customInsideJS = new StringBuilder();
            }
            customInsideJS.Append(customInsideJavascript);
        }

        /// <summary>
        /// Adds a new MapType
        /// </summary>
        /// <param name="maptype">GTypes</param>
        public virtual void Add(GMapType.GTypes maptype)
        {
            addMapType(maptype);
        }


        /// <summary>
        /// Adds a new MapType
        /// </summary>
        /// <param name="maptype">GTypes</param>
        public virtual void addMapType(GMapType.GTypes maptype)
        {
            if (mapTypes.Count == 0)
            {
                mapTypes = new Dictionary<string, string>();
            }
            mapTypes[maptype.ToString()] = GMapType.getType(maptype);


        }

        /// <summary>
        /// Adds a new CustomMapType
        /// </summary>
        /// <param name="maptype">GCustomMapType</param>
        public virtual void Add(GCustomMapType maptype)
        {
            addCustomMapType(maptype);
        }


        /// <summary>
        /// Adds a new CustomMapType
        /// </summary>
        /// <param name="maptype">GCustomMapType</param>
        public virtual void addCustomMapType(GCustomMapType maptype)
        {
            if (customMapTypes.Count == 0)
            {
                customMapTypes = new List<GCustomMapType>();
            }
            customMapTypes.Add(maptype);
        }

        /// <summary>
        /// Adds a AdsManager
        /// </summary>
        /// <param name="adsmanager">GAdsManager</param>
        public virtual void Add(GAdsManager adsmanager)
        {
            addAdsManager(adsmanager);
        }

        /// <summary>
        /// Adds a AdsManager
        /// </summary>
        /// <param name="adsmanager">GAdsManager</param>
        public virtual void addAdsManager(GAdsManager adsmanager)
        {
            adsManager = adsmanager;
        }

        /// <summary>
        /// Adds a GGoogleBarOptions
        /// </summary>
        /// <param name="googleBarOptions">GGoogleBarOptions</param>
        public virtual void Add(GGoogleBarOptions googleBarOptions)
        {
            addGGoogleBarOptions(googleBarOptions);
        }

        /// <summary>
        /// Adds a GGoogleBarOptions
        /// </summary>
        /// <param name="googleBarOptions">GGoogleBarOptions</param>
        public virtual void addGGoogleBarOptions(GGoogleBarOptions googleBarOptions)
        {
            if (gGoogleBarOptions == null)
            {
                gGoogleBarOptions = new GGoogleBarOptions();
            }
            gGoogleBarOptions = googleBarOptions;
            enableGoogleBar = true;
        }

        #region Setters

        /// <summary>
        /// Sets the Center of the GMap
        /// </summary>
        /// <param name="latlng">GLatLng</param>
        /// <param name="zoom">int</param>
        /// <param name="gType">GMapType.GTypes</param>
        public void setCenter(GLatLng latlng, int zoom, GMapType.GTypes gType)
        {
            GCenter = latlng;
            GZoom = zoom;
            mapType = gType;
        }


        #endregion

    }
}

/*
 * Groups markers, info-window markers and tabbed info-window markers by zoom range, then writes
 * the script that builds a marker manager on a map and registers each group with it. Each Add call
 * clamps the range and files its list in one of three dictionaries keyed by a {min, max} pair.
 * ToString(source) walks the three dictionaries in a fixed order, declaring each marker, passing
 * batches to addMarkers and finishing with refresh. Icon declarations from every marker collect in
 * one shared builder, which ends up at the front of the script ahead of the markers that use those
 * icons.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Web.UI;

using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for MarkerManager.
    /// </summary>
    [Serializable]
    public class MarkerManager
    {
        //http://code.google.com/apis/maps/documentation/managermarker.html

        private readonly int minLevel = 0;
        /// <summary>
        /// These are the zoom bounds used by every Add: minimum levels below 0 become 0, and
        /// maximum levels above 17 become 17.
        /// </summary>
        private readonly int maxLevel = 17;


        /// <summary>
        /// Container of markers.
        /// The key is the minZoom and maxZoom.
        /// </summary>
        private Dictionary<int[], List<GMarker>> ContainerGMarker
        {
            get { return _container; }
            set { _container = value; }
        }
        private Dictionary<int[], List<GInfoWindow>> ContainerInfoWindow
        {
            get { return _containerInfoWindow; }
            set { _containerInfoWindow = value; }
        }
        private Dictionary<int[], List<GInfoWindowTabs>> ContainerInfoWindowTabs
        {
            get { return _containerInfoWindowTabs; }
            set { _containerInfoWindowTabs = value; }
        }

        private Dictionary<int[], List<GMarker>> _container = new Dictionary<int[], List<GMarker>>();
        private Dictionary<int[], List<GInfoWindow>> _containerInfoWindow = new Dictionary<int[], List<GInfoWindow>>();
        private Dictionary<int[], List<GInfoWindowTabs>> _containerInfoWindowTabs = new Dictionary<int[], List<GInfoWindowTabs>>();

        private string _ID = string.Empty;

        public string ID
        {
            get
            {
                // The first read builds the name from mManager_ plus GMapHelper.GUniqueID and
                // keeps it, so the declaration and the later addMarkers and refresh calls all use
                // one name. Assigning null or an empty string makes the next read build a new
                // name.
                if (string.IsNullOrEmpty(_ID))
                {
                    _ID = "mManager_" + GMapHelper.GUniqueID;
                }
                return _ID;
            }
            set { _ID = value; }
        }

        private MarkerManagerOptions _options = new MarkerManagerOptions();

        public MarkerManagerOptions options
        {
            get { return _options; }
            set { _options = value; }
        }

        public MarkerManager()
        {

        }

        public MarkerManager(MarkerManagerOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Clamps the range, then files the list under a new two-element key. The maximum is
        /// clamped only from above, so the -1 passed by the shorter overloads survives and later
        /// means no upper bound. Example: Add(list, -2, 20) files the list under {0, 17}, and
        /// Add(list, 3) files it under {3, -1}. The caller's list object itself is stored, so later
        /// changes to it show up in the script.
        /// </summary>
        public void Add(List<GMarker> markers, int minZoomLevel, int maxZoomLevel)
        {
            minZoomLevel = minZoomLevel < minLevel ? minLevel : minZoomLevel;
            maxZoomLevel = maxZoomLevel > maxLevel ? maxLevel : maxZoomLevel;

            int[] key = new int[] { minZoomLevel, maxZoomLevel };

            if (ContainerGMarker.ContainsKey(key))
                ContainerGMarker[key].AddRange(markers);
            else
                ContainerGMarker.Add(key, markers);
        }

        /// <summary>
        /// -1 stands for no maximum zoom, and CreateMarkers then leaves the maximum out of the
        /// addMarkers call.
        /// </summary>
        public void Add(List<GMarker> markers, int minZoomLevel)
        {
            Add(markers, minZoomLevel, -1);
        }

        /// <summary>
        /// Wraps the single marker in a new list, so it goes through the same clamping and filing
        /// as a batch.
        /// </summary>
        public void Add(GMarker marker, int minZoomLevel, int maxZoomLevel)
        {
            List<GMarker> m = new List<GMarker>();
            m.Add(marker);
            Add(m, minZoomLevel, maxZoomLevel);
        }

        public void Add(GMarker marker, int minZoomLevel)
        {
            Add(marker, minZoomLevel, -1);
        }

        /// <summary>
        /// Uses the same clamping and filing as the marker overload; the batch later uses each info
        /// window's gMarker.
        /// </summary>
        public void Add(List<GInfoWindow> infowindows, int minZoomLevel, int maxZoomLevel)
        {
            minZoomLevel = minZoomLevel < minLevel ? minLevel : minZoomLevel;
            maxZoomLevel = maxZoomLevel > maxLevel ? maxLevel : maxZoomLevel;

            int[] key = new int[] { minZoomLevel, maxZoomLevel };

            if (ContainerInfoWindow.ContainsKey(key))
                ContainerInfoWindow[key].AddRange(infowindows);
            else
                ContainerInfoWindow.Add(key, infowindows);
        }

        public void Add(List<GInfoWindow> infowindows, int minZoomLevel)
        {
            Add(infowindows, minZoomLevel, -1);
        }

        public void Add(GInfoWindow infowindow, int minZoomLevel, int maxZoomLevel)
        {
            List<GInfoWindow> m = new List<GInfoWindow>();
            m.Add(infowindow);
            Add(m, minZoomLevel, maxZoomLevel);
        }

        public void Add(GInfoWindow infowindow, int minZoomLevel)
        {
            Add(infowindow, minZoomLevel, -1);
        }


        public void Add(List<GInfoWindowTabs> infowindowtabs, int minZoomLevel, int maxZoomLevel)
        {
            minZoomLevel = minZoomLevel < minLevel ? minLevel : minZoomLevel;
            maxZoomLevel = maxZoomLevel > maxLevel ? maxLevel : maxZoomLevel;

            int[] key = new int[] { minZoomLevel, maxZoomLevel };

            if (ContainerInfoWindowTabs.ContainsKey(key))
                ContainerInfoWindowTabs[key].AddRange(infowindowtabs);
            else
                ContainerInfoWindowTabs.Add(key, infowindowtabs);
        }

        public void Add(List<GInfoWindowTabs> infowindowtabs, int minZoomLevel)
        {
            Add(infowindowtabs, minZoomLevel, -1);
        }

        public void Add(GInfoWindowTabs infowindowtab, int minZoomLevel, int maxZoomLevel)
        {
            List<GInfoWindowTabs> m = new List<GInfoWindowTabs>();
            m.Add(infowindowtab);
            Add(m, minZoomLevel, maxZoomLevel);
        }

        public void Add(GInfoWindowTabs infowindowtab, int minZoomLevel)
        {
            Add(infowindowtab, minZoomLevel, -1);
        }

        /// <summary>
        /// Writes the manager declaration first, then the three groups, then refresh, which comes
        /// after every addMarkers call. The icon builder is passed through every step and inserted
        /// at position 0 only once all markers are written, because only then is its content
        /// complete.
        /// </summary>
        public string ToString(string source)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbIcono = new StringBuilder();

            // No comma is written between the map name and the options text, so that text has to
            // bring its own separator when it is not empty.
            sb.AppendFormat("var {0} = new GMarkerManager({1}",
                ID,
                source);
            sb.Append(options.ToString());
            sb.Append(");");


            sb.Append(CreateMarkers(source, ref sbIcono));
            sb.Append(CreateInfoWindows(source, ref sbIcono));
            sb.Append(CreateInfoWindowTabs(source, ref sbIcono));

            sb.AppendFormat("{0}.refresh();", ID);

            //archivos de iconos, para evitar m·s de un new GIcon por icono
            sb.Insert(0, sbIcono.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// For each zoom range with at least one marker, declares the markers as variables and then
        /// passes their names to addMarkers. Example: markers m1 and m2 under {3, -1} give
        /// mManager_x.addMarkers([m1,m2], 3); and under {3, 10} they give
        /// mManager_x.addMarkers([m1,m2], 3,10);
        /// </summary>
        private string CreateMarkers(string source, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();
            List<GMarker> markers;
            int minZoom, maxZoom;

            foreach (KeyValuePair<int[], List<GMarker>> kvp in ContainerGMarker)
            {
                minZoom = kvp.Key[0];
                maxZoom = kvp.Key[1];
                markers = kvp.Value;

                // Empty lists are skipped, so no addMarkers call with an empty array is written.
                if (markers.Count > 0)
                {
                    sb.Append(CreateMarkersAux(markers, source, ref sbIcono));
                    sb.AppendFormat("{0}.addMarkers({1}, {2}{3});", ID, GetBatch(markers), minZoom, maxZoom >= 0 ? "," + maxZoom : string.Empty);
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Works like CreateMarkers, but each entry writes its gMarker declaration and its listener
        /// script before the batch call.
        /// </summary>
        private string CreateInfoWindows(string source, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();
            List<GInfoWindow> markers;
            int minZoom, maxZoom;

            foreach (KeyValuePair<int[], List<GInfoWindow>> kvp in ContainerInfoWindow)
            {
                minZoom = kvp.Key[0];
                maxZoom = kvp.Key[1];
                markers = kvp.Value;

                if (markers.Count > 0)
                {
                    sb.Append(CreateInfoWindowsAux(markers, source, ref sbIcono));
                    sb.AppendFormat("{0}.addMarkers({1}, {2}{3});", ID, GetBatch(markers), minZoom, maxZoom >= 0 ? "," + maxZoom : string.Empty);
                }
            }

            return sb.ToString();
        }
        private string CreateInfoWindowTabs(string source, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();
            List<GInfoWindowTabs> markers;
            int minZoom, maxZoom;

            foreach (KeyValuePair<int[], List<GInfoWindowTabs>> kvp in ContainerInfoWindowTabs)
            {
                minZoom = kvp.Key[0];
                maxZoom = kvp.Key[1];
                markers = kvp.Value;

                if (markers.Count > 0)
                {
                    sb.Append(CreateInfoWindowTabsAux(markers, source, ref sbIcono));
                    sb.AppendFormat("{0}.addMarkers({1}, {2}{3});", ID, GetBatch(markers), minZoom, maxZoom >= 0 ? "," + maxZoom : string.Empty);
                }
            }

            return sb.ToString();
        }


        //static
        private static string CreateMarkersAux(List<GMarker> markers, string source, ref StringBuilder sbIcono)
        {

            // Declares each marker with var so that addMarkers can refer to it by ID; nothing here
            // adds the markers to the map directly, which is left to the manager.
            StringBuilder sb = new StringBuilder();
            foreach (GMarker m in markers)
            {
                sb.Append(m.ToString(source, true, ref sbIcono));
            }
            return sb.ToString();
        }

        /// <summary>
        /// For each info window, writes its marker declaration first and then the listener built
        /// from GetParam, in that order.
        /// </summary>
        private static string CreateInfoWindowsAux(List<GInfoWindow> infowindows, string source, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();

            foreach (GInfoWindow iw in infowindows)
            {
                sb.Append(iw.gMarker.ToString(source, true, ref sbIcono));
                sb.Append(iw.WriteListener(source, iw.GetParam()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// For each entry, writes three pieces in order: the marker declaration, the tabs array
        /// from GetTabsArray, and the script from ToString with GetParam.
        /// </summary>
        private static string CreateInfoWindowTabsAux(List<GInfoWindowTabs> infowindowstabs, string source, ref StringBuilder sbIcono)
        {
            StringBuilder sb = new StringBuilder();

            foreach (GInfoWindowTabs iwt in infowindowstabs)
            {
                sb.Append(iwt.gMarker.ToString(source, true, ref sbIcono));
                sb.Append(iwt.GetTabsArray());
                sb.Append(iwt.WriteListener(source, iwt.GetParam()));

            }

            return sb.ToString();
        }

        /// <summary>
        /// Joins marker IDs into a JavaScript array literal, and the counter puts a comma after
        /// every name except the last. Example: IDs m1, m2 and m3 give [m1,m2,m3], one marker gives
        /// [m1], and an empty list gives [].
        /// </summary>
        private static string GetBatch(List<GMarker> markers)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");

            int i = 1;
            int max = markers.Count;
            foreach (GMarker m in markers)
            {
                sb.Append(m.ID);
                if (i++ < max)
                    sb.Append(",");
            }
            sb.Append("]");

            return sb.ToString();
        }

        /// <summary>
        /// Collects the gMarker of each info window, skipping null ones, and reuses the marker
        /// version; when every gMarker is null the result is [].
        /// </summary>
        private static string GetBatch(List<GInfoWindow> infowindows)
        {
            List<GMarker> markers = new List<GMarker>();
            foreach (GInfoWindow iw in infowindows)
            {
                if (iw.gMarker != null)
                    markers.Add(iw.gMarker);
            }

            return GetBatch(markers);
        }

        private static string GetBatch(List<GInfoWindowTabs> infowindowstabs)
        {
            List<GMarker> markers = new List<GMarker>();
            foreach (GInfoWindowTabs iwt in infowindowstabs)
            {
                if (iwt.gMarker != null)
                    markers.Add(iwt.gMarker);
            }

            return GetBatch(markers);
        }
    }
}

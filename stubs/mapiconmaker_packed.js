/* Stand-in for the Maps API utility library's MapIconMaker, served by the GMaps assembly as the
   resource mapiconmaker_packed. It defines only the three calls that the library writes and builds
   each icon from the Maps API's default icon, sized and coloured as the options ask. */
var MapIconMaker = {};
MapIconMaker.createIcon_ = function (opts) {
  var icon = new GIcon(G_DEFAULT_ICON);
  var width = opts.width || 32, height = opts.height || 32;
  icon.iconSize = new GSize(width, height);
  icon.iconAnchor = new GPoint(width / 2, height);
  icon.infoWindowAnchor = new GPoint(width / 2, 0);
  icon.primaryColor = opts.primaryColor;
  icon.label = opts.label;
  return icon;
};
MapIconMaker.createMarkerIcon = function (opts) { return MapIconMaker.createIcon_(opts || {}); };
MapIconMaker.createLabeledMarkerIcon = function (opts) { return MapIconMaker.createIcon_(opts || {}); };
MapIconMaker.createFlatIcon = function (opts) { return MapIconMaker.createIcon_(opts || {}); };

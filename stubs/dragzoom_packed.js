/* Stand-in for the Maps API utility library's DragZoomControl, served by the GMaps assembly as the
   resource dragzoom_packed: a GControl button; after a click, the next two clicks on the map give
   the corners of the box that the map zooms to. */
function DragZoomControl(boxStyle, otherOpts, callbacks) {
  this.boxStyle_ = boxStyle || {};
  this.other_ = otherOpts || {};
  this.callbacks_ = callbacks || {};
}
DragZoomControl.prototype = new GControl();
DragZoomControl.prototype.initialize = function (map) {
  var me = this, corner = null, button = document.createElement('div');
  button.innerHTML = this.other_.buttonHTML || 'zoom ...';
  button.style.cssText = 'background:white;border:1px solid black;padding:2px;cursor:pointer';
  GEvent.addDomListener(button, 'click', function () {
    corner = null;
    var listener = GEvent.addListener(map, 'click', function (overlay, point) {
      if (!point) return;
      if (!corner) { corner = point; return; }
      GEvent.removeListener(listener);
      var box = new GLatLngBounds(corner, corner);
      box.extend(point);
      map.setCenter(box.getCenter(), map.getBoundsZoomLevel(box));
      if (me.callbacks_.dragend) me.callbacks_.dragend(box);
    });
  });
  map.getContainer().appendChild(button);
  return button;
};
DragZoomControl.prototype.getDefaultPosition = function () {
  return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(24, 180));
};

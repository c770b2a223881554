/* Stand-in for the Maps API utility library's MarkerTracker, served by the GMaps assembly as the
   resource markertracker_packed: while the marker is off the map it pans back to it on a click of
   the arrow marker placed at the map's edge in its direction. */
function MarkerTracker(marker, map, opts) {
  this.marker_ = marker;
  this.map_ = map;
  this.opts_ = opts || {};
  this.arrow_ = null;
  var me = this;
  GEvent.addListener(map, this.opts_.updateEvent || 'moveend', function () { me.update_(); });
  this.update_();
}
MarkerTracker.prototype.update_ = function () {
  if (this.arrow_) { this.map_.removeOverlay(this.arrow_); this.arrow_ = null; }
  var bounds = this.map_.getBounds(), target = this.marker_.getLatLng();
  if (bounds.containsLatLng(target)) return;
  var sw = bounds.getSouthWest(), ne = bounds.getNorthEast();
  var edge = new GLatLng(Math.min(Math.max(target.lat(), sw.lat()), ne.lat()),
                         Math.min(Math.max(target.lng(), sw.lng()), ne.lng()));
  this.arrow_ = new GMarker(edge);
  var map = this.map_;
  GEvent.addListener(this.arrow_, this.opts_.panEvent || 'click', function () { map.panTo(target); });
  this.map_.addOverlay(this.arrow_);
};

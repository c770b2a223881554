/* Stand-in for the Maps API utility library's LabeledMarker, served by the GMaps assembly as the
   resource labeledmarker_packed: a GMarker that also shows opts.labelText in a div beside it. */
function LabeledMarker(latlng, opts) {
  opts = opts || {};
  this.labelText_ = opts.labelText || '';
  this.labelClass_ = opts.labelClass || 'LabeledMarker_markerLabel';
  this.labelOffset_ = opts.labelOffset || new GSize(0, 0);
  GMarker.call(this, latlng, opts);
}
LabeledMarker.prototype = new GMarker(new GLatLng(0, 0));
LabeledMarker.prototype.initialize = function (map) {
  GMarker.prototype.initialize.call(this, map);
  this.map_ = map;
  this.div_ = document.createElement('div');
  this.div_.className = this.labelClass_;
  this.div_.innerHTML = this.labelText_;
  this.div_.style.position = 'absolute';
  map.getPane(G_MAP_MARKER_PANE).appendChild(this.div_);
};
LabeledMarker.prototype.redraw = function (force) {
  GMarker.prototype.redraw.call(this, force);
  var p = this.map_.fromLatLngToDivPixel(this.getLatLng());
  this.div_.style.left = (p.x + this.labelOffset_.width) + 'px';
  this.div_.style.top = (p.y + this.labelOffset_.height) + 'px';
};
LabeledMarker.prototype.remove = function () {
  this.div_.parentNode.removeChild(this.div_);
  GMarker.prototype.remove.call(this);
};

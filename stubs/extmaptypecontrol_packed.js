/* Stand-in for the Maps API utility library's ExtMapTypeControl, served by the GMaps assembly as
   the resource extmaptypecontrol_packed: a GControl with a button per map type of the map, and a
   traffic button when opts.showTraffic is set. */
function ExtMapTypeControl(opts) {
  this.opts_ = opts || {};
}
ExtMapTypeControl.prototype = new GControl();
ExtMapTypeControl.prototype.initialize = function (map) {
  var container = document.createElement('div'), types = map.getMapTypes();
  var addButton = function (text, onclick) {
    var button = document.createElement('div');
    button.innerHTML = text;
    button.style.cssText = 'background:white;border:1px solid black;padding:2px;cursor:pointer;float:left';
    GEvent.addDomListener(button, 'click', onclick);
    container.appendChild(button);
  };
  for (var i = 0; i < types.length; i++) {
    (function (type) { addButton(type.getName(), function () { map.setMapType(type); }); })(types[i]);
  }
  if (this.opts_.showTraffic) {
    var traffic = null;
    addButton('Traffic', function () {
      if (traffic) { map.removeOverlay(traffic); traffic = null; }
      else { traffic = new GTrafficOverlay(); map.addOverlay(traffic); }
    });
  }
  map.getContainer().appendChild(container);
  return container;
};
ExtMapTypeControl.prototype.getDefaultPosition = function () {
  return new GControlPosition(G_ANCHOR_TOP_RIGHT, new GSize(7, 7));
};

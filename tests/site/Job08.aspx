<%@ Page Language="C#" %>
<script runat="server">
    string Seen(GAjaxServerEventArgs e)
    {
        return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", e.who, e.point, e.center, e.bounds.getSouthWest(), e.bounds.getNorthEast(), e.zoom, e.mapType);
    }
    protected string OnClick(object s, GAjaxServerEventArgs e) { return "click('" + Seen(e) + "')"; }
    protected string OnMarkerClick(object s, GAjaxServerEventArgs e) { return "markerClick('" + Seen(e) + "')"; }
    protected string OnPolygonClick(object s, GAjaxServerEventArgs e) { return "polygonClick('" + e.who + "')"; }
    protected string OnPolylineClick(object s, GAjaxServerEventArgs e) { return "polylineClick('" + e.who + "')"; }
    protected string OnMoveStart(object s, GAjaxServerEventArgs e) { return "moveStart()"; }
    protected string OnMoveEnd(object s, GAjaxServerEventArgs e) { return "moveEnd()"; }
    protected string OnDragStart(object s, GAjaxServerEventArgs e) { return "dragStart()"; }
    protected string OnDragEnd(object s, GAjaxServerEventArgs e) { throw new InvalidOperationException("drag refused"); }
    protected string OnZoomEnd(object s, GAjaxServerEventZoomArgs e) { return "zoomEnd(" + e.oldLevel + "," + e.newLevel + ")"; }
    protected string OnMapTypeChanged(object s, GAjaxServerEventMapArgs e) { return "mapType('" + e.mapType + "')"; }
    protected string OnServerEvent(object s, GAjaxServerEventOtherArgs e) { return "custom('" + e.eventName + "','" + string.Join(",", e.eventArgs) + "')"; }
</script>
<html><body><form runat="server">
<cc1:GMap ID="GMap1" runat="server" enableServerEvents="true" OnClick="OnClick" OnMarkerClick="OnMarkerClick"
  OnPolygonClick="OnPolygonClick" OnPolylineClick="OnPolylineClick" OnMoveStart="OnMoveStart" OnMoveEnd="OnMoveEnd"
  OnDragStart="OnDragStart" OnDragEnd="OnDragEnd" OnZoomEnd="OnZoomEnd" OnMapTypeChanged="OnMapTypeChanged" OnServerEvent="OnServerEvent" />
</form></body></html>

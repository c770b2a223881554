<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GInfoWindow(new GMarker(new GLatLng(41, -3)), "<b>Opened</b>", true, new GInfoWindowOptions("Big title", "Big content")));
        GMap1.Add(new GInfoWindow(new GMarker(new GLatLng(42, -3)), "On click"));
        List<GInfoWindowTab> tabs = new List<GInfoWindowTab>();
        tabs.Add(new GInfoWindowTab("One", "first"));
        tabs.Add(new GInfoWindowTab("Two", "second"));
        GMap1.Add(new GInfoWindowTabs(new GMarker(new GLatLng(43, -3)), tabs, true));
        GMap1.Add(new GShowMapBlowUp(new GLatLng(44, -3), true, new GInfoWindowOptions(12, GMapType.GTypes.Satellite)));
        GMap1.Add(new GShowMapBlowUp(new GMarker(new GLatLng(45, -3)), GListener.Event.dblclick));

        GPolygon polygon = new GPolygon();
        polygon.createPolygon(new GLatLng(40, 0), 4, 1);
        GInfoWindow onPolygon = new GInfoWindow();
        onPolygon.gPolygon = polygon;
        onPolygon.html = "polygon";
        GMap1.Add(onPolygon);

        GInfoWindow onPolyline = new GInfoWindow();
        onPolyline.gPolyline = new GPolyline(new List<GLatLng> { new GLatLng(30, 1), new GLatLng(31, 2) });
        onPolyline.html = "polyline";
        GMap1.Add(onPolyline);

        GShowMapBlowUp onLine = new GShowMapBlowUp();
        onLine.gPolyline = new GPolyline(new List<GLatLng> { new GLatLng(20, 1), new GLatLng(21, 2) });
        onLine.opened = true;
        GMap1.Add(onLine);
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

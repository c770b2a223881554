<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GPolyline(new List<GLatLng> { new GLatLng(40, -3), new GLatLng(41, -2) }, "green", 4, 0.5));
        GPolygon hexagon = new GPolygon();
        hexagon.createPolygon(new GLatLng(40, 0), 6, 1);
        GMap1.Add(hexagon);
        GPolygon triangle = new GPolygon(new List<GLatLng> { new GLatLng(10, 10), new GLatLng(11, 10), new GLatLng(11, 11) }, "#FF0000", "#00FF00");
        triangle.close();
        GMap1.Add(triangle);
        GMap1.Add(new GGroundOverlay("ground.png", new GLatLngBounds(new GLatLng(40, -4), new GLatLng(41, -3))));
        GMap1.Add(new GScreenOverlay("logo.png", new GScreenPoint(10, 20, unitEnum.pixels, unitEnum.pixels), new GScreenPoint(0, 0), new GScreenSize(100, 50)));
        GTileLayerOptions tileOptions = new GTileLayerOptions();
        tileOptions.tileUrlTemplate = "tiles/{Z}/{X}_{Y}.png";
        tileOptions.opacity = 0.4;
        GCopyrightCollection copyrights = new GCopyrightCollection("(c) Tiles");
        copyrights.Add(new GCopyright("t1", new GLatLngBounds(new GLatLng(-90, -180), new GLatLng(90, 180)), 0, "Tiles"));
        GMap1.Add(new GTileLayerOverlay(new GTileLayer(copyrights, 1, 17, tileOptions)));
        GMap1.Add(new GLayer("com.panoramio.all"));
        GMap1.Add(new GGeoXml("http://example.org/route.kml"));
        GMap1.Add(new GCustomOverlay(GCustomOverlay.Overlay.Rectangle));
        GMap1.Add(new GCustomOverlay(GCustomOverlay.Overlay.Rectangle, "5, '#00AA00'"));
        GMap1.Add(new GTileLayerOverlay(new GTileLayer(new GCopyrightCollection("Own"), 1, 17, tileOptions)));
        GMap1.Add(new GStreetviewOverlay());
        GMap1.enableGTrafficOverlay = true;
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

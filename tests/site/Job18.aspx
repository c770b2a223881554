<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GLatLngBounds box = new GLatLngBounds(new GLatLng(10, 20), new GLatLng(14, 30));
        List<string> r = new List<string>();
        r.Add("contains:" + box.contains(new GLatLng(12, 25)) + "," + box.contains(new GLatLng(15, 25)));
        r.Add("containsBounds:" + box.containsBounds(new GLatLngBounds(new GLatLng(11, 21), new GLatLng(14, 30))));
        r.Add("center:" + box.getCenter());
        r.Add("span:" + box.toSpan());
        r.Add("empty:" + box.isEmpty() + "," + new GLatLngBounds().isEmpty());
        string text = box.Serialize();
        r.Add("serialized:" + text + "=" + GLatLngBounds.DeSerialize(text).equals(box));
        box.extend(new GLatLng(20, 35));
        r.Add("extended:" + box.getSouthWest() + "/" + box.getNorthEast());
        GPolyline line = new GPolyline(new List<GLatLng> { new GLatLng(1, 1), new GLatLng(-2, 3), new GLatLng(4, -5) });
        GLatLngBounds fromLine = GLatLngBounds.GetLatLngBoundsFromPolyline(line);
        r.Add("line:" + fromLine.getSouthWest() + "/" + fromLine.getNorthEast());
        GLatLngBounds fromPolygon = GLatLngBounds.GetLatLngBoundsFromPolygon(new GPolygon(line));
        r.Add("polygon:" + fromPolygon.getSouthWest() + "/" + fromPolygon.getNorthEast());
        GLatLngBounds a = new GLatLngBounds(new GLatLng(-5, 100), new GLatLng(5, 120));
        r.Add("intersects:" + a.insersects(new GLatLngBounds(new GLatLng(-10, 105), new GLatLng(10, 110))) + "," + a.insersects(new GLatLngBounds(new GLatLng(-1, 105), new GLatLng(1, 115)))
            + "," + a.insersects(a) + "," + a.insersects(new GLatLngBounds(new GLatLng(20, 0), new GLatLng(30, 10))));
        r.Add("zoom:" + GMap1.getBoundsZoomLevel(new GLatLngBounds(new GLatLng(0, 0), new GLatLng(18, 36))));
        Result.Text = string.Join(";", r.ToArray());
    }
</script>
<html><body><form runat="server"><asp:Literal ID="Result" runat="server" /><cc1:GMap ID="GMap1" runat="server" Width="512px" Height="256px" /></form></body></html>

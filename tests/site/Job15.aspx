<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Static1.setCenter(new GLatLng(40.5, -3.25), 9);
        Static1.format = StaticGMap.FormatEnum.png32;
        Static1.maptype = StaticGMap.MapTypeEnum.satellite;
        Static1.Add(new StaticGMarker(new GLatLng(40.5, -3.25), StaticGMarker.SizeEnum.mid, StaticGMarker.ColorEnum.red, 'A'));
        Static1.Add(new StaticGMarker(new GLatLng(41, -3), StaticGMarker.SizeEnum.small, StaticGMarker.ColorEnum.blue));
        StaticPath path = new StaticPath();
        path.points = new List<GLatLng> { new GLatLng(40, -3), new GLatLng(41, -4) };
        path.colorNet = System.Drawing.Color.Red;
        path.alpha = 128;
        path.weight = 3;
        Static1.Add(path);

        Static2.setCenter(new GLatLng(10, 20));
        Static2.span = new GLatLng(2.5, 5);
    }
</script>
<html><body><form runat="server">
<cc1:StaticGMap ID="Static1" runat="server" Width="400px" Height="300px" />
<cc1:StaticGMap ID="Static2" runat="server" Width="200px" Height="100px" />
</form></body></html>

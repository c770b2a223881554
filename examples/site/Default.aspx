<%@ Page Language="C#" %>
<%@ Register Assembly="GMaps" Namespace="Subgurim.Controles" TagPrefix="cc1" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) return;

        GMap1.setCenter(new GLatLng(40.4168, -3.7038), 6);

        GMarker madrid = new GMarker(new GLatLng(40.4168, -3.7038));
        GMap1.Add(new GInfoWindow(madrid, "<b>Madrid</b>", true));

        GPolyline line = new GPolyline();
        line.points.Add(new GLatLng(40.4168, -3.7038));
        line.points.Add(new GLatLng(41.3874, 2.1686));
        line.color = "#FF0000";
        GMap1.Add(line);

        GMap1.Add(new GControl(GControl.preBuilt.LargeMapControl));
    }

    protected string GMap1_Click(object s, GAjaxServerEventArgs e)
    {
        return string.Format("alert('You clicked at {0}');", e.point);
    }
</script>
<html>
<head><title>GMap example</title></head>
<body>
    <form id="form1" runat="server">
        <cc1:GMap ID="GMap1" runat="server" Width="600px" Height="400px" enableServerEvents="true" OnClick="GMap1_Click" />
    </form>
</body>
</html>

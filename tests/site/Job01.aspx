<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.setCenter(new GLatLng(40.5, -3.25), 7);
        GMap1.mapType = GMapType.GTypes.Satellite;
        GMap1.Add(new GMarker(new GLatLng(40.5, -3.25)));
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" Width="640px" Height="480px" /></form></body></html>

<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Pano.StreetviewPanoramaOptions = new GStreetviewPanoramaOptions(new GLatLng(40.4168, -3.7038), new GPov(90, -20, 1));
        Pano.Add(new GStreetviewListener(Pano.GMap_Id, GStreetviewListener.Event.yawchanged, "function(yaw) { document.title = yaw; }"));
    }
</script>
<html><body><form runat="server"><cc1:GStreetviewPanorama ID="Pano" runat="server" Width="500px" Height="300px" /></form></body></html>

<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.addMapType(GMapType.GTypes.Physical);
        GCopyrightCollection copyrights = new GCopyrightCollection("Tiles");
        copyrights.Add(new GCopyright("c1", new GLatLngBounds(new GLatLng(-90, -180), new GLatLng(90, 180)), 0, "(c) Example"));
        GTileLayerOptions options = new GTileLayerOptions();
        options.tileUrlTemplate = "tiles/{Z}/{X}/{Y}.png";
        GMap1.Add(new GCustomMapType(new GTileLayer(copyrights, 1, 10, options), new GMercatorProjection(11), "Custom"));
        Moon.Add(GMoonMapType.GTypes.Moon_Elevation);
        Moon.Add(GMoonMapType.GTypes.Moon_Visible);
        Moon.mapType = GMoonMapType.GTypes.Moon_Elevation;
        try { Moon.Add(GMapType.GTypes.Normal); }
        catch (Exception ex) { Refused.Text = ex.Message; }
    }
</script>
<html><body><form runat="server">
<asp:Label ID="Refused" runat="server" />
<cc1:GMap ID="GMap1" runat="server" />
<cc1:GMoonMap ID="Moon" runat="server" />
<cc1:GMarsMap ID="Mars" runat="server" />
<cc1:GSkyMap ID="Sky" runat="server" />
<cc1:GEarthMap ID="Earth" runat="server" />
</form></body></html>

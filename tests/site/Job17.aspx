<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        MarkerManager manager = new MarkerManager();
        manager.options.borderPadding = 0;
        GMarker near = new GMarker(new GLatLng(40, -3));
        near.ID = "near";
        manager.Add(near, 8, 12);
        GMarker far = new GMarker(new GLatLng(41, -4));
        far.ID = "far";
        manager.Add(far, -2, 20);
        GMarker info = new GMarker(new GLatLng(42, -5));
        info.ID = "info";
        manager.Add(new GInfoWindow(info, "hello"), 5);
        GMarker tabbed = new GMarker(new GLatLng(43, -6));
        tabbed.ID = "tabbed";
        manager.Add(new GInfoWindowTabs(tabbed, new List<GInfoWindowTab> { new GInfoWindowTab("T", "tab") }), 3, 9);
        GMap1.markerManager = manager;
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

<%@ Page Language="C#" %>
<%@ Import Namespace="Subgurim.Controles.GoogleChartIconMaker" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GIcon icon = new GIcon("flag.png", "shadow.png");
        icon.ID = "icon_flag";
        icon.iconSize = new GSize(20, 34);
        icon.iconAnchor = new GPoint(10, 34);
        GMarker flagged = new GMarker(new GLatLng(41, -3), new GMarkerOptions(icon, "Flag"));
        flagged.AddMarkerTracker();
        GMap1.Add(flagged);
        GMarker tracked = new GMarker(new GLatLng(46, -8));
        tracked.AddMarkerTracker(new MarkerTrackerOptions { color = System.Drawing.Color.Red });
        GMap1.Add(tracked);

        LabeledMarkerOptions labelOptions = new LabeledMarkerOptions();
        labelOptions.labelText = "A";
        GMap1.Add(new LabeledMarker(new GLatLng(42, -4), labelOptions));

        GMap1.Add(new GMarker(new GLatLng(43, -5), new GIcon(new MarkerIconOptions(32, 32, System.Drawing.Color.Red))));
        GMap1.Add(new GMarker(new GLatLng(44, -6), new GIcon(new LabeledMarkerIconOptions(System.Drawing.Color.Blue, System.Drawing.Color.White, "B", System.Drawing.Color.Black))));
        GMap1.Add(new GMarker(new GLatLng(45, -7), new GIcon(new FlatIconOptions(20, 30))));
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

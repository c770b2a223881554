<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GeoCoding(GeoCoding.ShowEnum.mapBlowUp, "Not found", "Place", "Find"));
        GDirection direction = new GDirection("From here", "To there", "Route");
        direction.locale = "es";
        direction.travelMode = GDirection.GTravelModeEnum.G_TRAVEL_MODE_WALKING;
        direction.avoidHighways = true;
        GMap1.Add(direction);
        GMap2.Add(new GDirection("fromBox", "toBox", "goButton", "routeDiv"));
        GMap2.Add(new GeoCoding(GeoCoding.ShowEnum.icon));
        GMap3.Add(new GeoCoding(GeoCoding.ShowEnum.infowindow, false));
    }
</script>
<html><body><form runat="server">
<cc1:GMap ID="GMap1" runat="server" />
<input id="fromBox" /><input id="toBox" /><input type="button" id="goButton" /><div id="routeDiv"></div>
<cc1:GMap ID="GMap2" runat="server" />
<cc1:GMap ID="GMap3" runat="server" />
</form></body></html>

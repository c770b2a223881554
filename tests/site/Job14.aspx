<%@ Page Language="C#" %>
<%@ Import Namespace="Subgurim.Controles" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        inverseGeocoding nearby = new inverseGeocodingManager(new GLatLng(40.4, -3.7), 20).inverseGeoCodeRequest();
        foreach (geoName place in nearby.geonames)
            Places.Text += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ({1}, {2:0.0} km from {3});", place.name, place.countryName, place.distance, place.initialPoint);
        Elevation.Text = geoName.getElevation(new GLatLng(40.2, -3.7)).ToString();
    }
</script>
<html><body><form runat="server">
<p>places:<asp:Literal ID="Places" runat="server" /></p>
<p>elevation:<asp:Literal ID="Elevation" runat="server" /></p>
</form></body></html>

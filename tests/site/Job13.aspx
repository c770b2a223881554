<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GeoCode found = GMap1.getGeoCodeRequest("Puerta del Sol, Madrid");
        GeoCodeCountry country = found.Placemark.AddressDetails.Country;
        GeoCodeLocality locality = country.AdministrativeArea.SubAdministrativeArea.Locality;
        Found.Text = string.Join("|", new string[] {
            found.valid.ToString(), found.Status.code.ToString(), found.Placemark.address, found.Placemark.AddressDetails.accuracy.ToString(),
            country.CountryNameCode, country.AdministrativeArea.AdministrativeAreaName, country.AdministrativeArea.SubAdministrativeArea.SubAdministrativeAreaName,
            locality.LocalityName, locality.Thoroughfare.ThoroughfareName, locality.PostalCode.PostalCodeNumber, found.Placemark.coordinates.ToString() });
        Unknown.Text = GMap1.getGeoCodeRequest("Atlantis").Status.codeStatus.ToString();
        Csv.Text = GMap.geoCodeRequest("Toledo", "TEST-KEY", GeoCode.outputEnum.csv);
    }
</script>
<html><body><form runat="server">
<p>found:<asp:Literal ID="Found" runat="server" /></p>
<p>unknown:<asp:Literal ID="Unknown" runat="server" /></p>
<p>csv:<asp:Literal ID="Csv" runat="server" /></p>
<cc1:GMap ID="GMap1" runat="server" />
</form></body></html>

<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GTravel(new GLatLng(40, -3), new GLatLng(41, -2), 300, 1000));
        GMap1.Add(new GTravel(new GLatLng(41, -2), new GLatLng(42, -1), 600, 500));
    }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

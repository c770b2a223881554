<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) GMap1.setCenter(new GLatLng(40, -3), 5);
    }
    protected string OnClick(object s, GAjaxServerEventArgs e) { return "alert('posted back at " + e.point + "');"; }
</script>
<html><body><form runat="server">
<cc1:GMap ID="GMap1" runat="server" enableServerEvents="true" serverEventsType="AspNetPostBack" OnClick="OnClick" />
</form></body></html>

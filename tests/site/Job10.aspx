<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GMarker tracked = new GMarker(new GLatLng(40, -3));
            tracked.AddMarkerTracker();
            GMap1.Add(tracked);
        }
        if (IsPostBack) Seen.Text = "store:" + (GMap1.Store.ContainsKey("color") ? GMap1.Store["color"] : "");
    }
    protected string OnClick(object s, GAjaxServerEventArgs e)
    {
        string seen = e.store.ContainsKey("color") ? e.store["color"] : "";
        GMap1.Store["answer"] = "42";
        return "alert('store had " + seen + "');";
    }
</script>
<html><body><form runat="server">
<asp:Label ID="Seen" runat="server" />
<cc1:GMap ID="GMap1" runat="server" enablePostBackPersistence="true" enableStore="true" enableServerEvents="true" OnClick="OnClick" />
<cc1:GMarsMap ID="Mars" runat="server" enablePostBackPersistence="true" />
</form></body></html>

<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Label label = new Label();
        label.Text = "It's here";
        Rendered.Text = Subgurim.Web.GMapHelper.RenderControlToJavascriptString(this, label);
    }
    protected void Go_Click(object sender, EventArgs e)
    {
        GMap1.setCenter(new GLatLng(12.5, 8.25), 4);
        GMap1.Add(new GMarker(new GLatLng(12.5, 8.25)));
    }
</script>
<html><body><form runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:Literal ID="Rendered" runat="server" />
<asp:UpdatePanel ID="Panel1" runat="server"><ContentTemplate>
  <asp:Button ID="Go" runat="server" Text="Go" OnClick="Go_Click" />
  <cc1:GMap ID="GMap1" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

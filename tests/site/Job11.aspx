<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable rows = new DataTable();
        rows.Columns.Add("y", typeof(double));
        rows.Columns.Add("x", typeof(double));
        rows.Columns.Add("text", typeof(string));
        rows.Columns.Add("image", typeof(string));
        rows.Columns.Add("size", typeof(string));
        rows.Columns.Add("anchor", typeof(string));
        rows.Rows.Add(40.5, -3.5, "<b>first</b>", "one.png", "20,34", "10,34");
        rows.Rows.Add(41.5, -2.5, null, null, null, null);
        Rows.DataSource = rows;
        Rows.DataBind();

        Line.DataSource = new List<DataSourceField> { new DataSourceField(1, 2) };
        Line.DataBind();
    }
</script>
<html><body><form runat="server">
<asp:ObjectDataSource ID="PlacesSource" runat="server" TypeName="Places" SelectMethod="Triangle" />
<cc1:GMap ID="Rows" runat="server" DataLatField="y" DataLngField="x" DataGInfoWindowTextField="text"
  DataGIconImageField="image" DataGIconSizeField="size" DataGIconAnchorField="anchor" />
<cc1:GMap ID="Shape" runat="server" DataSourceID="PlacesSource" DataSourceType="PolygonsAndMarkers" DataGInfoWindowTextField="gInfoWindowText" />
<cc1:GMap ID="Line" runat="server" DataSourceType="Polylines" />
</form></body></html>

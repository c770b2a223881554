<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GListener(GMap1.GMap_Id, GListener.Event.zoomend, "function(a, b) { alert(b); }"));
        GMarker marker = new GMarker(new GLatLng(41, -3));
        marker.ID = "mark1";
        GMap1.Add(marker);
        GMap1.Add(new GListener(marker.ID, GListener.Event.dragend, "function() { alert('moved'); }"));
        GMap1.Add("function outsideFn() { return 1; }");
        GMap1.Add("var insideVar = " + GMap1.getGMapElementById("mark1") + ";", true);
        GMap1.addMovement(1000, new GLatLng(42, -4));
        GMap1.addMovement(500, 100, -50);
        GMap1.Add(new GCustomCursor(cursor.crosshair, cursor.move));
        GMap1.Add(new GDraggableObject("box").ToString(), true);
    }
</script>
<html><body><form runat="server"><div id="box"></div><cc1:GMap ID="GMap1" runat="server" /></form></body></html>

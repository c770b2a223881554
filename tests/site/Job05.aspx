<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        GMap1.Add(new GControl(GControl.preBuilt.LargeMapControl, new GControlPosition(GControlPosition.position.Top_Right, new GSize(5, 10))));
        GMap1.Add(new GControl(GControl.preBuilt.GOverviewMapControl));
        GMap1.Add(new GControl(GControl.extraBuilt.TextualZoomControl));
        GOverViewMap overview = new GOverViewMap();
        overview.mapType = GMapType.GTypes.Hybrid;
        GMap1.gOverViewMap = overview;
        GMap1.gHierarchicalMapTypeControl = new GHierarchicalMapTypeControl(new GHierarchicalMapTypeControlRelation(GMapType.GTypes.Normal, GMapType.GTypes.Satellite, "Photos"),
            new GHierarchicalMapTypeControlRelation(GMapType.GTypes.Satellite, GMapType.GTypes.Hybrid, "Street names", true),
            new GHierarchicalMapTypeControlRelation(GMapType.GTypes.Normal, GMapType.GTypes.Physical, null, true));
        GMap1.Add(new GControl(new DragZoomControl()));
        GMap1.Add(new GControl(new ExtMapTypeControl(true, false), new GControlPosition(GControlPosition.position.Bottom_Left)));
        GGoogleBarOptions bar = new GGoogleBarOptions();
        bar.showOnLoad = true;
        bar.suppressInitialResultSelection = true;
        GMap1.Add(bar);
        GMap1.Add(new GAdsManager("pub-1234", GAdsManager.HelpSubgurimEnum.NoHelp));
    }

    protected string GMap1_Click(object s, GAjaxServerEventArgs e) { return ""; }
</script>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" enableServerEvents="true" ajaxUpdateProgressMessage="Loading..." OnClick="GMap1_Click" /></form></body></html>

/*
 * Fetches each content page from the shared host and matches the map script it writes with exact
 * substrings and regular expressions, so the order of statements matters as much as their text.
 * Backreferences such as \1 tie a generated variable name, whose suffix varies, to its later uses,
 * which proves that the object added or opened is the one declared. A dot in these patterns does
 * not cross a newline, so each match has to stay on one line of output. ContentRuleTests builds an
 * options object directly and needs no server.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 2 to 7: what a page author puts on a GMap, as the map's script.</summary>
[Collection("host")]
public class ContentTests
{
    /// <summary>
    /// The first pattern needs the icon's script, then the marker that uses it, then its addOverlay
    /// and a tracker for that same captured marker, in that order and on one line.
    /// </summary>
    [Fact]
    public void Job02_MarkersAndIcons()
    {
        string html = Host.Get("/Job02.aspx");
        // the icon's script comes before the marker that uses it
        Assert.Matches(@"var icon_flag = new GIcon\(G_DEFAULT_ICON\);icon_flag.image = ""flag.png"";icon_flag.shadow = ""shadow.png"";icon_flag.iconAnchor = new GPoint\(10,34\);icon_flag.iconSize = new GSize\(20,34\);var (marker_\w+) = new GMarker\(new GLatLng\(41,-3\),\{title:""Flag"",icon:icon_flag\}\);.*subgurim_GMap1.addOverlay\(\1\);var MarkerTracker_\w+ = new MarkerTracker\(\1,subgurim_GMap1\);", html);
        // A tracker with options gets them as a third argument, an object literal holding only the
        // colour here.
        Assert.Matches(@"var MarkerTracker_\w+ = new MarkerTracker\(marker_\w+,subgurim_GMap1,\{color:""#FF0000""\}\);", html);
        Assert.Matches(@"= new LabeledMarker\(new GLatLng\(42,-4\),\{labelText:""A""\}\);", html);
        // MapIconMaker calls get their options as an object literal wrapped in an extra pair of
        // parentheses.
        Assert.Contains("MapIconMaker.createMarkerIcon(({width:32,height:32,primaryColor:\"#FF0000\"}))", html);
        Assert.Contains("MapIconMaker.createLabeledMarkerIcon(({primaryColor:\"#0000FF\",strokeColor:\"#FFFFFF\",labelColor:\"#000000\",label:\"B\"}))", html);
        // a FlatIconOptions(20, 30) writes width, height and labelSize and nothing else
        Assert.Contains("MapIconMaker.createFlatIcon(({width:20,height:30,labelSize:0}))", html);
        // equal points are one key
        Assert.Single(new System.Collections.Generic.HashSet<Subgurim.Controles.GPoint> { new Subgurim.Controles.GPoint(10, 34), new Subgurim.Controles.GPoint(10, 34) });
    }

    /// <summary>
    /// Collects every script the Job02 page links through WebResource.axd and checks that the
    /// helpers behind its flat icon, labeled marker and marker tracker were served.
    /// </summary>
    [Fact]
    public void UtilityScriptIncludesAnswerWithTheirScripts()
    {
        string all = Host.Scripts(Host.Get("/Job02.aspx"));
        Assert.Contains("MapIconMaker.createFlatIcon = function", all);
        Assert.Contains("function LabeledMarker(latlng, opts)", all);
        Assert.Contains("function MarkerTracker(marker, map, opts)", all);
    }

    [Fact]
    public void Job03_InfoWindows()
    {
        string html = Host.Get("/Job03.aspx");
        // The info window opened at load passes its maximized content and title as a second,
        // options argument, while the click listener below opens plain text only.
        Assert.Matches(@"(marker_\w+).openInfoWindowHtml\('<b>Opened</b>',\{maxContent:'Big content',maxTitle:'Big title'\}\);", html);
        Assert.Matches(@"GEvent.addListener\((marker_\w+), 'click', function\(\)\{ \1.openInfoWindowHtml\('On click'\); \}\);var", html);
        // The tabs array is declared under a window_ name before the marker that opens it, and
        // openInfoWindowTabsHtml must receive that same array.
        Assert.Matches(@"var (window_\w+) = \[new GInfoWindowTab\(""One"", 'first'\),new GInfoWindowTab\(""Two"", 'second'\)\];.*(marker_\w+).openInfoWindowTabsHtml\(\1\);", html);
        Assert.Contains("subgurim_GMap1.showMapBlowup(new GLatLng(44,-3),{zoomLevel:12,mapType:G_SATELLITE_MAP});", html);
        Assert.Matches(@"GEvent.addListener\((marker_\w+), 'dblclick', function\(\)\{ \1.showMapBlowup\(\); \}\);", html);
        // The polygon's longitude is matched loosely, as any run of digits, minus signs, dots and
        // E, so its exact printed form is not pinned.
        Assert.Matches(@"GEvent.addListener\(polygonID_\w+, ""click"", function\(\)\{ subgurim_GMap1.openInfoWindowHtml\(new GLatLng\(40,[-0-9.E]+\),'polygon'\); \}\);", html);
        Assert.Matches(@"GEvent.addListener\(polylineID_\w+, ""click"", function\(\)\{ subgurim_GMap1.openInfoWindowHtml\(new GLatLng\(30,1\),'polyline'\); \}\);", html);
        // a blow-up on a shape without text or options calls with the point alone
        Assert.Matches(@"GEvent.addListener\(polylineID_\w+, ""click"", function\(\)\{ subgurim_GMap1.showMapBlowup\(new GLatLng\(20,1\)\); \}\);", html);
        Assert.Contains("subgurim_GMap1.showMapBlowup(new GLatLng(20,1));", html);
    }

    [Fact]
    public void Job04_ShapesAndOverlays()
    {
        // The captured polyline name must be the one later added to the map; the arguments after
        // the points are colour, weight and opacity.
        string html = Host.Get("/Job04.aspx");
        // an unknown colour becomes magenta
        Assert.Matches(@"var (polylineID_\w+) = new GPolyline\((polylinePoints_\w+),""#FF00FF"",4,0.5\);.*subgurim_GMap1.addOverlay\(\1\);", html);
        // createPolygon(center, 6 sides, ..) gives 7 points, the last one closing it
        Assert.Matches(@"(polygonPoints_\w+).push\(new GLatLng\(40.866\d+,0.5\)\);(\1.push\([^;]*\);){5}\1.push\(new GLatLng\(40.866\d+,0.5\)\);var (polygonID_\w+) = new GPolygon\(\1,""#0000FF"",2,1,""#0000FF"",1\);", html);
        // close() repeats the first point
        Assert.Matches(@"(polygonPoints_\w+).push\(new GLatLng\(10,10\)\);\1.push\(new GLatLng\(11,10\)\);\1.push\(new GLatLng\(11,11\)\);\1.push\(new GLatLng\(10,10\)\);var polygonID_\w+ = new GPolygon\(\1,""#FF0000"",2,1,""#00FF00"",1\);", html);
        // The ground overlay is added inline, with its bounds given south-west corner first.
        Assert.Contains("subgurim_GMap1.addOverlay(new GGroundOverlay('ground.png', new GLatLngBounds(new GLatLng(40,-4), new GLatLng(41,-3))));", html);
        // Only the overlay's first screen point carries explicit pixel units; its id is set to its
        // own variable name before it is added, so the id and the name stay equal.
        Assert.Matches(@"var (GScreenOverlay_\w+) = new GScreenOverlay\(""logo.png"",new GScreenPoint\(10,20,""pixels"",""pixels""\),new GScreenPoint\(0,0\),new GScreenSize\(100,50\)\);\1.id = '\1';subgurim_GMap1.addOverlay\(\1\);", html);
        Assert.Matches(@"var (GCopyrightCollection_\w+)=new GCopyrightCollection\('\(c\)Tiles'\);\1.addCopyright\(new GCopyright\('t1',[^;]*;var (GTileLayer_\w+)=new GTileLayer\(\1,1,17,\{tileUrlTemplate:""tiles/\{Z\}/\{X\}_\{Y\}.png"",isPng:true,opacity:0.4\}\);\2.getTileUrl=function\(a,b\)\{return'tiles/'\+b\+'/'\+a.x\+'_'\+a.y\+'.png';\};subgurim_GMap1.addOverlay\(new GTileLayerOverlay\(\2\)\);", html);
        Assert.Matches(@"var (layer_\w+) = new GLayer\('com.panoramio.all'\);subgurim_GMap1.addOverlay\(\1\);", html);
        Assert.Matches(@"var (GGeoXml_\w+) = new GGeoXml\('http://example.org/route.kml'\); subgurim_GMap1.addOverlay\(\1\);", html);
        // A Rectangle takes the bounds alone when no border is set, and weight and colour after
        // them when one is.
        Assert.Contains("subgurim_GMap1.addOverlay(new Rectangle(rectBounds));", html);
        Assert.Contains("subgurim_GMap1.addOverlay(new Rectangle(rectBounds, 5, '#00AA00'));", html);
        // a collection with no copyrights is still declared
        Assert.Matches(@"var (GCopyrightCollection_\w+)=new GCopyrightCollection\('Own'\);var GTileLayer_\w+=new GTileLayer\(\1,1,17,", html);
        Assert.Contains("subgurim_GMap1.addOverlay(new GStreetviewOverlay());", html);
        Assert.DoesNotContain("[[[MAP]]]", html);
        Assert.Contains("subgurim_GMap1.addOverlay(new GTrafficOverlay());", html);
    }

    /// <summary>
    /// Controls are matched by the exact addControl text, so a change in spacing inside these
    /// strings breaks the test.
    /// </summary>
    [Fact]
    public void Job05_Controls()
    {
        string html = Host.Get("/Job05.aspx");
        // A positioned control passes a GControlPosition with its anchor and pixel offset as the
        // second argument of addControl.
        Assert.Contains("subgurim_GMap1.addControl(new GLargeMapControl(), new GControlPosition(G_ANCHOR_TOP_RIGHT, new GSize(5, 10)));", html);
        // A custom control is defined by giving its prototype a new GControl before it is added.
        Assert.Contains("TextualZoomControl.prototype=new GControl();", html);
        Assert.Contains("subgurim_GMap1.addControl(new TextualZoomControl());", html);
        // the overview map replaces the pre-built overview control
        Assert.DoesNotContain("addControl(new GOverviewMapControl())", html);
        // The control is added under its name with a leading underscore, and the same name without
        // it later receives setMapType; [\s\S]* lets this pattern span lines.
        Assert.Matches(@"_(GOverViewMap_\w+) = new GOverviewMapControl\(\);\s*subgurim_GMap1.addControl\(_\1\);[\s\S]*\1.setMapType\(G_HYBRID_MAP\);", html);
        // Each relationship is parent type, child type, label and an optional true flag, and the
        // control is added only after all of them.
        Assert.Matches(@"var (hierarchicalMapTypeControl_\w+) = new GHierarchicalMapTypeControl\(\);\1.addRelationship\(G_NORMAL_MAP,G_SATELLITE_MAP,'Photos'\);\1.addRelationship\(G_SATELLITE_MAP,G_HYBRID_MAP,'Street names',true\);\1.addRelationship\([^;]*\);subgurim_GMap1.addControl\(\1\);", html);
        // An empty label is still written as a quoted empty string when the flag follows it.
        Assert.Contains(".addRelationship(G_NORMAL_MAP,G_PHYSICAL_MAP,'',true);", html);
        Assert.Contains("subgurim_GMap1.addControl(new DragZoomControl({},{},{}));", html);
        Assert.Contains("subgurim_GMap1.addControl(new ExtMapTypeControl({showTraffic:true}), new GControlPosition(G_ANCHOR_BOTTOM_LEFT, new GSize(0, 0)));", html);
        // GoogleBar options go into the map constructor's options, and enableGoogleBar is called
        // after the map exists.
        Assert.Contains("new GMap2(mapDOM,{googleBarOptions:{showOnLoad:true,suppressInitialResultSelection:true}});", html);
        Assert.Contains("subgurim_GMap1.enableGoogleBar();", html);
        // The ads manager is bound to the map's variable and enabled right after it is created.
        Assert.Matches(@"var (GAdsManager_\w+) = new GAdsManager\(subgurim_GMap1,'pub-1234'\);\1.enable\(\);", html);
        Assert.Contains("function GMapsUpdateProgressControl(", html);
        // The progress message is kept in the map's GMapsProperties entry under the property's
        // name.
        Assert.Contains("GMapsProperties_subgurim_GMap1['ajaxUpdateProgressMessage'] = 'Loading...';", html);
    }

    [Fact]
    public void Job06_MapTypes()
    {
        string html = Host.Get("/Job06.aspx");
        Assert.Contains("subgurim_GMap1.addMapType(G_PHYSICAL_MAP);", html);
        // The custom type's variable and its tile-layer array may carry a generated prefix or any
        // name; the projection is built with 11 zoom levels.
        Assert.Matches(@"var (GMapType_\w+|\w+) = new GMapType\((GTileLayerArray_\w+|\w+),new GMercatorProjection\(11\),'Custom'\);subgurim_GMap1.addMapType\(\1\);", html);
        // Moon and Earth maps pass an explicit array of their types to the constructor, Mars and
        // Sky the predefined type lists, and each setCenter names one of the allowed types.
        Assert.Contains("subgurim_Moon = new GMap2(mapDOM,{mapTypes:[G_MOON_ELEVATION_MAP,G_MOON_VISIBLE_MAP]});", html);
        Assert.Contains("subgurim_Moon.setCenter(new GLatLng(41, -3.2), 6, G_MOON_ELEVATION_MAP);", html);
        Assert.Contains("subgurim_Mars = new GMap2(mapDOM,{mapTypes:G_MARS_MAP_TYPES});", html);
        Assert.Contains("subgurim_Mars.setCenter(new GLatLng(41, -3.2), 6, G_MARS_VISIBLE_MAP);", html);
        Assert.Contains("subgurim_Sky = new GMap2(mapDOM,{mapTypes:G_SKY_MAP_TYPES});", html);
        Assert.Contains("subgurim_Earth = new GMap2(mapDOM,{mapTypes:[G_SATELLITE_3D_MAP]});", html);
        Assert.Contains("subgurim_Earth.setCenter(new GLatLng(41, -3.2), 6, G_SATELLITE_3D_MAP);", html);
        // Adding an ordinary GMapType to a Moon map must put this message into the page; Host.Get
        // throws on an error status, so the request itself still succeeds.
        Assert.Contains("A GMapType cannot be added to a GMoonMap. You must add a GMoonMapType", html);
    }

    [Fact]
    public void Job07_ClientHooks()
    {
        string html = Host.Get("/Job07.aspx");
        // Cursor settings are written as double-quoted strings inside the constructor options.
        Assert.Contains("subgurim_GMap1 = new GMap2(mapDOM,{draggableCursor:\"crosshair\",draggingCursor:\"move\"});", html);
        Assert.Contains("GEvent.addListener(subgurim_GMap1, \"zoomend\", function(a, b) { alert(b); });", html);
        // a marker's listener comes after the marker it listens to
        Assert.Matches(@"subgurim_GMap1.addOverlay\(mark1\);.*GEvent.addListener\(mark1, ""dragend"", function\(\) \{ alert\('moved'\); \}\);", html);
        // Script placed inside the map's loader can reach a marker through getGMapElementById with
        // the map id and the marker id.
        Assert.Contains("var insideVar = getGMapElementById('subgurim_GMap1', 'mark1');var objectToDrag = new GDraggableObject(document.getElementById('box')); }}", html);
        Assert.Contains("function getGMapElementById(mapId,GMapElementId)", html);
        // Script meant for outside the loader is still wrapped in a GBrowserIsCompatible check.
        Assert.Contains("if (GBrowserIsCompatible()) {function outsideFn() { return 1; }}", html);
        // each movement starts after the ones before it
        Assert.Contains("var movements = new Array(\"42,-4,1000,1\",\"100,-50,1500,0\");movement_setTimeout_subgurim_GMap1(movements);", html);
        // The movements array is handed to a function named after the map's id, which the page
        // must define.
        Assert.Contains("function movement_setTimeout_subgurim_GMap1(mov)", html);
        // the flag reaches the script as text: "0" moves by direction
        Assert.Contains("if (pt == 1){subgurim_GMap1.panTo(new GLatLng(a,b));}else{subgurim_GMap1.panDirection(a,b);}", html);
    }

    [Fact]
    public void Job07_TravelsAreWrittenWithTheirRunningDelays()
    {
        string html = Host.Get("/Travel.aspx");
        // Each leg is a call with from and to points, a speed and a delay, in that order; the
        // second leg starts where the first one ended.
        Assert.Contains("viaje_subgurim_GMap1(new GLatLng(40,-3), new GLatLng(41,-2), 300, 1000);viaje_subgurim_GMap1(new GLatLng(41,-2), new GLatLng(42,-1), 600, 1500);", html);
        // The helper is defined once, however many legs call it.
        Assert.Single(Regex.Matches(html, @"function viaje_subgurim_GMap1\(from,to,kph,delay\)"));
    }
}

/// <summary>
/// Checks how GTileLayerOptions writes itself, without the web host.
/// </summary>
public class ContentRuleTests
{
    [Fact]
    public void TileLayerOpacityIsClampedAndAlwaysWritesTemplateAndPngFlag()
    {
        var options = new Subgurim.Controles.GTileLayerOptions { opacity = 1.5 };
        // An opacity of 1.5 is written as 1; the template and isPng are written even when unset,
        // and the leading comma lets the text follow the zoom levels in the GTileLayer call.
        Assert.Equal(",{tileUrlTemplate:\"\",isPng:true,opacity:1}", options.ToString());
        options.opacity = -0.2;
        options.draggingCursor = Subgurim.Controles.cursor.crosshair;
        // Below zero the opacity becomes 0, and a cursor set afterwards comes after opacity.
        Assert.Equal(",{tileUrlTemplate:\"\",isPng:true,opacity:0,draggingCursor:\"crosshair\"}", options.ToString());
    }
}

/*
 * Checks pages that build map content from bound data, geocoding and directions forms, static
 * images, panoramas, marker managers, geometry helpers and partial-page updates. Most tests read a
 * page once and follow a generated name through later statements with captured groups. Job12 pulls
 * the ids of the directions inputs out of the markup and then requires the script to look them up
 * by those same ids. The last test posts back with the async-postback fields and header and reads
 * the pipe-delimited answer.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 11, 12 and 15 to 19.</summary>
[Collection("host")]
public class PageTests
{
    [Fact]
    public void Job11_DataBindingBuildsMarkersAndShapesFromTheRows()
    {
        string html = Host.Get("/Job11.aspx");
        // a DataTable: one marker a row, the first with its icon and its info window
        Assert.Matches(@"var (icon_\w+) = new GIcon\(G_DEFAULT_ICON\);\1.image = ""one.png"";\1.iconAnchor = new GPoint\(10,34\);\1.iconSize = new GSize\(20,34\);var (marker_\w+) = new GMarker\(new GLatLng\(40.5,-3.5\),\{icon:\1\}\);.*GEvent.addListener\(\2, 'click', function\(\)\{ \2.openInfoWindowHtml\('<b>first</b>'\); \}\);", html);
        // The other row's marker is written with its point alone.
        Assert.Matches(@"var marker_\w+ = new GMarker\(new GLatLng\(41.5,-2.5\)\);", html);
        // an ObjectDataSource with PolygonsAndMarkers: the markers and a polygon of the three rows
        Assert.Matches(@"(polygonPoints_\w+).push\(new GLatLng\(10,10\)\);\1.push\(new GLatLng\(11,10\)\);\1.push\(new GLatLng\(11,11\)\);var polygonID_\w+ = new GPolygon\(\1,", html);
        // The last row is also a marker, given its id and type and added to the map named Shape.
        Assert.Matches(@"new GMarker\(new GLatLng\(11,11\)\);marker_\w+.id = 'marker_\w+';marker_\w+.gtype = 'marker';subgurim_Shape.addOverlay", html);
        // one row is no polyline
        string line = html.Substring(html.IndexOf("function load_subgurim_Line"));
        // Only the text from the Line map's loader to its registration on window load is searched,
        // so polylines of other maps on the page do not count.
        Assert.DoesNotContain("GPolyline", line.Substring(0, line.IndexOf("addEvent(window,'load',load_subgurim_Line)")));
    }

    [Fact]
    public void Job12_GeocodingBoxAndDirectionsForm()
    {
        string html = Host.Get("/Job12.aspx");
        // A geocoding box gets one GClientGeocoder per map, looks up the box's value and alerts
        // with the page's text when the status is not 200.
        Assert.Contains("geocoder_subgurim_GMap1 = new GClientGeocoder();", html);
        Assert.Contains("geocoder_subgurim_GMap1.getLocations(q.value,addAddressToMap_subgurim_GMap1);", html);
        Assert.Contains("if(!response || response.Status.code!=200){alert('Not found');}", html);
        // The marker for a found place shows a blow-up when clicked.
        Assert.Matches(@"GEvent.addListener\((marker_\w+),'click',function\(\)\{\1.showMapBlowup\(\);\}\);", html);
        Assert.Contains("Place: <input type=\"text\" id=\"subgurim_GMap1_q\"", html);
        Assert.Contains("<input type=\"button\" id=\"subgurim_GMap1_find\" value=\"Find\" onclick=\"subgurim_GMap1buscarSitio(subgurim_GMap1_q)\" />", html);

        // The directions form's generated ids are taken from the input and button markup so that
        // the script checks below can use them.
        var form = Regex.Match(html, @"From here<input type=""text"" id=""(\w+)""[^>]*></input> To there<input type=""text"" id=""(\w+)""[^>]*></input> <input type=""button"" value=""Route"" id=""(\w+)"">");
        Assert.True(form.Success);
        string from = form.Groups[1].Value, to = form.Groups[2].Value, button = form.Groups[3].Value;
        Assert.Contains($"var gDirectionButtonsubgurim_GMap1=document.getElementById('{button}');var gDirectionFromsubgurim_GMap1=document.getElementById('{from}');var gDirectionTosubgurim_GMap1=document.getElementById('{to}');", html);
        // The load call takes the map, the panel id, the from and to ids, a language, three flags,
        // the travel mode and the error text; this pattern fixes their order.
        Assert.Matches($@"gDirectionButtonsubgurim_GMap1.onclick=function\(\){{Subgurim_GDirection_load\(subgurim_GMap1,'\w+','{from}','{to}','es',false,G_TRAVEL_MODE_WALKING,true,false,':\('\);}};", html);
        // the route's panel follows the button
        string panel = Regex.Match(html, @"Subgurim_GDirection_load\(subgurim_GMap1,'(\w+)'").Groups[1].Value;
        Assert.Contains($"id=\"{button}\"> <div id=\"{panel}\"></div>", html);
        Assert.Contains("function Subgurim_GDirection_load(_map, _divId, _fromId, _toId,", html);
        // a failed route alerts through the object that load ran on
        Assert.Contains("var gDir = this; GEvent.addListener(directions, 'error', function() {gDir.error(directions);});", html);
        // shown by its marker alone; opened on the marker's click only
        Assert.Matches(@"subgurim_GMap2.panTo\(point\);var (marker_\w+)=new GMarker\(point\);\1.id='\1';\1.gtype='marker';subgurim_GMap2.addOverlay\(\1\);\}\}", html);
        // On GMap3 the found address opens in an info window on the marker's click, after an empty
        // prefix.
        Assert.Matches(@"subgurim_GMap3.addOverlay\((marker_\w+)\);GEvent.addListener\(\1,'click',function\(\)\{\1.openInfoWindowHtml\(''\+place.address\);\}\);\}\}", html);
        // with the element ids given, no inputs are written
        Assert.Contains("Subgurim_GDirection_load(subgurim_GMap2,'routeDiv','fromBox','toBox','',false,G_TRAVEL_MODE_DRIVING,false,false,':(');", html);
        // Exactly two inputs on the page carry a key press handler that calls a
        // Subgurim_GDirection function.
        Assert.Equal(2, Regex.Matches(html, "onkeypress=\"return Subgurim_GDirection").Count);
    }

    [Fact]
    public void Job15_StaticMapImage()
    {
        string html = Host.Get("/Job15.aspx");
        const string alt = "alt=\"GoogleMaps Control for ASP.NET by Subgurim. http://googlemaps.example\"";
        // The image URL lists centre, size, zoom, format and map type, then the markers separated
        // by |, the key and the path with an rgba colour, weight and points; settings left unset
        // are not written, as the second image shows.
        Assert.Contains("<img border=\"0\" " + alt + " src=\"http://maps.google.com/staticmap?center=40.5,-3.25&size=400x300&zoom=9&format=png32&maptype=satellite&markers=40.5,-3.25,midreda|41,-3,smallblue&key=TEST-KEY&path=rgba:0xFF000080,weight:3|40,-3|41,-4\" />", html);
        // a span replaces the zoom
        Assert.Contains("<img border=\"0\" " + alt + " src=\"http://maps.google.com/staticmap?center=10,20&size=200x100&span=2.5,5&key=TEST-KEY\" />", html);
    }

    [Fact]
    public void Job16_StreetviewPanorama()
    {
        string html = Host.Get("/Job16.aspx");
        // The panorama is created, positioned with yaw, pitch and zoom, and given its listener in
        // one run of statements.
        Assert.Contains("subgurim_Pano = new GStreetviewPanorama(mapDOM);subgurim_Pano.setLocationAndPOV(new GLatLng(40.4168,-3.7038),{yaw:90,pitch:-20,zoom:1});GEvent.addListener(subgurim_Pano, \"yawchanged\", function(yaw) { document.title = yaw; });", html);
        // Its loader is attached to window load with false as the last argument.
        Assert.Contains("addEvent(window,'load',load_subgurim_Pano,false);", html);
    }

    [Fact]
    public void Job17_MarkerManager()
    {
        string html = Host.Get("/Job17.aspx");
        // The manager is created with zero border padding before any marker, and each marker is
        // added with its minimum and maximum zoom.
        Assert.Matches(@"var (mManager_\w+) = new GMarkerManager\(subgurim_GMap1,\{borderPadding:0\}\);var near = new GMarker\(new GLatLng\(40,-3\)\);\1.addMarkers\(\[near\], 8,12\);", html);
        // zoom levels are kept within 0..17
        Assert.Matches(@"var far = new GMarker\(new GLatLng\(41,-4\)\);mManager_\w+.addMarkers\(\[far\], 0,17\);", html);
        // With only a minimum zoom one level is written, and the click listener is attached before
        // the marker goes to the manager.
        Assert.Matches(@"var info = new GMarker\(new GLatLng\(42,-5\)\);GEvent.addListener\(info, 'click', function\(\)\{ info.openInfoWindowHtml\('hello'\); \}\);mManager_\w+.addMarkers\(\[info\], 5\);", html);
        // the manager, not the map, shows a marker with tabs
        Assert.Matches(@"var tabbed = new GMarker\(new GLatLng\(43,-6\)\);var (window_\w+) = \[new GInfoWindowTab\(""T"", 'tab'\)\];GEvent.addListener\(tabbed, 'click', function\(\)\{ tabbed.openInfoWindowTabsHtml\(\1\); \}\);mManager_\w+.addMarkers\(\[tabbed\], 3,9\);mManager_\w+.refresh\(\);", html);
        Assert.DoesNotContain("addOverlay(tabbed)", html);
    }

    [Fact]
    public void Job18_Geometry()
    {
        string html = Host.Get("/Job18.aspx");
        // The page prints each geometry result as label:value, with entries separated by
        // semicolons.
        Assert.Contains("contains:True,False;containsBounds:True;center:12,25;span:4,10;empty:False,True;serialized:10,20;14,30=True;extended:10,20/20,35;", html);
        // bounds from shape points contain them all
        Assert.Contains("line:-2,-5/4,3;polygon:-2,-5/4,3;", html);
        Assert.Contains("intersects:True,True,True,False;", html);
        Assert.Contains("zoom:3", html);
    }

    [Fact]
    public void Job19_AControlAsAScriptString()
    {
        // The control written as a script string has its apostrophe escaped with a backslash, and
        // its span id carries a generated number.
        Assert.Matches(@"<span id=""subgurim_\d+_"">It\\'s here</span>", Host.Get("/Job19.aspx"));
    }

    [Fact]
    public void Job19_AnAsyncPostBackAnswersWithTheMapScript()
    {
        // ScriptManager1 names the panel and the button that triggered the post; with __ASYNCPOST
        // and the X-MicrosoftAjax header ASP.NET answers with a partial-page delta instead of a
        // whole page.
        string answer = Host.PostBack("/Job19.aspx", new NameValueCollection {
            { "ScriptManager1", "Panel1|Go" }, { "__ASYNCPOST", "true" }, { "Go", "Go" } }, ("X-MicrosoftAjax", "Delta=true"));
        // The delta is a run of length|type|id|content| records, so the answer opens with the
        // first record's length.
        Assert.StartsWith("1", answer);
        Assert.Contains("|updatePanel|Panel1|", answer);
        // The map's centre and marker script arrive inside a scriptStartupBlock record rather than
        // in the panel's markup.
        Assert.Matches(@"\|scriptStartupBlock\|ScriptContentNoTags\|[^|]*subgurim_GMap1.setCenter\(new GLatLng\(12.5, 8.25\), 4, G_NORMAL_MAP\);[^|]*new GMarker\(new GLatLng\(12.5,8.25\)\)", answer);
    }
}

/*
 * Posts map events to pages the way the client script does, as subgurim_Id and a pipe-separated
 * subgurim_Args, and compares the script the server writes back. It also checks postbacks that run
 * map handlers and hidden fields that carry map state from one request to the next. Args start
 * with the event number, then the Common block, then the event's own values.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 8 to 10: server events by AJAX and by postback, and state over postbacks.</summary>
[Collection("host")]
public class ServerEventTests
{
    /// <summary>
    /// The map id, then three points, the zoom and the map type code; k comes back as Satellite in
    /// the answers, and an entry appended after a semicolon reaches the handler as the store.
    /// </summary>
    const string Common = "subgurim_GMap1;(40.5, -3.5);(39, -4);(41, -2);7;k";
    /// <summary>
    /// The tail the server adds when the store is empty: the client refills its store from an empty
    /// hidden value.
    /// </summary>
    const string NoStore = ";if (GMapsProperties_subgurim_GMap1['enableStore']) { var myStore = new Store('subgurim_GMap1_Store'); myStore.hidden.value = ''; myStore.FillFromHidden(); }";

    static string Send(string page, string args) =>
        Host.Post(page, new NameValueCollection { { "subgurim_Id", "subgurim_GMap1" }, { "subgurim_Args", args } });

    [Fact]
    public void Job08_AjaxEventsAnswerWithTheirHandlersScript()
    {
        // For a click the point is the last field; an object id after a semicolon sends the event
        // to that marker's, polygon's or polyline's handler instead.
        Assert.Equal("click('subgurim_GMap1|40.1,-3.2|40.5,-3.5|39,-4|41,-2|7|Satellite')" + NoStore, Send("/Job08.aspx", "2|" + Common + "|(40.1, -3.2)"));
        Assert.Equal("markerClick('marker_7_|40.2,-3.3|40.5,-3.5|39,-4|41,-2|7|Satellite')" + NoStore, Send("/Job08.aspx", "2|" + Common + "|(40.2, -3.3);marker_7_"));
        Assert.StartsWith("polygonClick('polygonID_1_');", Send("/Job08.aspx", "2|" + Common + "|(40.2, -3.3);polygonID_1_"));
        Assert.StartsWith("polylineClick('polylineID_1_');", Send("/Job08.aspx", "2|" + Common + "|(40.2, -3.3);polylineID_1_"));
        // Events with no values of their own end with an empty last field.
        Assert.StartsWith("moveStart();", Send("/Job08.aspx", "3|" + Common + "|"));
        Assert.StartsWith("moveEnd();", Send("/Job08.aspx", "5|" + Common + "|"));
        Assert.StartsWith("dragStart();", Send("/Job08.aspx", "17|" + Common + "|"));
        // The zoom event carries two levels separated by a semicolon, and the handler gets them in
        // that order.
        Assert.StartsWith("zoomEnd(7,9);", Send("/Job08.aspx", "6|" + Common + "|7;9"));
        Assert.StartsWith("mapType('Satellite');", Send("/Job08.aspx", "7|" + Common + "|k"));
        // A custom event's name comes first and its other values are joined with commas; with no
        // values the list is empty.
        Assert.StartsWith("custom('myEvent','a,b');", Send("/Job08.aspx", "22|" + Common + "|myEvent;a;b"));
        Assert.StartsWith("custom('refresh','');", Send("/Job08.aspx", "22|" + Common + "|refresh"));
    }

    [Fact]
    public void Job08_AThrowingHandlerAnswersWithAnAlert()
    {
        // The exception's message becomes an alert that replaces the handler's answer.
        Assert.Equal("alert('AJAX Error: drag refused');", Send("/Job08.aspx", "19|" + Common + "|"));
    }

    [Fact]
    public void Job08_TheStoreSentWithAnEventReachesTheHandlerAndComesBackWithItsChanges()
    {
        // Store entries are key~_~value and are joined by ~~~: the handler reads red, and the
        // entry it adds comes back in the hidden value together with the old one.
        string answer = Send("/Job10.aspx", "2|" + Common + ";color~_~red|(40.1, -3.2)");
        Assert.StartsWith("alert('store had red');;", answer);
        Assert.Contains("myStore.hidden.value = 'color~_~red~~~answer~_~42';", answer);
    }

    [Fact]
    public void Job09_APostBackToTheMapRunsTheHandler()
    {
        // The page defines its own __doPostBack.
        Assert.Matches(@"__doPostBack = function \(eventTarget, eventArgument\)", Host.Get("/Job09.aspx"));
        // __EVENTTARGET names the map control, and __EVENTARGUMENT carries the same format as the
        // AJAX posts.
        string html = Host.PostBack("/Job09.aspx", new NameValueCollection {
            { "__EVENTTARGET", "GMap1" }, { "__EVENTARGUMENT", "2|" + Common + "|(40.1, -3.2)" } });
        // The handler's script runs inside the map's loader after setCenter, and the loader is
        // started by a 200 ms timeout.
        Assert.Matches(@"function load_subgurim_GMap1\(\)\{.*setCenter\(new GLatLng\(40, -3\), 5, G_NORMAL_MAP\);.*alert\('posted back at 40.1,-3.2'\);.*\}\}", html);
        Assert.Contains("setTimeout('load_subgurim_GMap1()', 200);", html);
    }

    [Fact]
    public void Job09_PolygonsAndPolylinesAreMarkedForThePostBackClick()
    {
        string html = Host.Get("/Job04.aspx");
        // Each shape gets an id equal to its variable name and a gtype, right after its
        // constructor.
        Assert.Matches(@"var (polygonID_\w+) = new GPolygon\([^;]*;\1.id = '\1';\1.gtype = 'polygon';", html);
        Assert.Matches(@"var (polylineID_\w+) = new GPolyline\([^;]*;\1.id = '\1';\1.gtype = 'polyline';", html);
    }

    [Fact]
    public void Job10_HiddenFieldsRestoreTypeZoomCenterAndStore()
    {
        // Event0, Event1 and Event2 carry the map type code, the zoom and the centre, and the Mars
        // map reads its own Event0.
        string html = Host.PostBack("/Job10.aspx", new NameValueCollection {
            { "subgurim_GMap1_Event0", "k" }, { "subgurim_GMap1_Event1", "11" },
            { "subgurim_GMap1_Event2", "42.25,-1.5" }, { "subgurim_GMap1_Store", "color~_~blue" }, { "subgurim_Mars_Event0", "mi" } });
        Assert.Contains("subgurim_GMap1.setCenter(new GLatLng(42.25, -1.5), 11, G_SATELLITE_MAP);", html);
        Assert.Contains("store:blue", html);
        Assert.Matches(@"subgurim_Mars.setCenter\([^;]*, G_MARS_INFRARED_MAP\);", html);
        // the marker's tracker, restored from view state, still brings its script
        Assert.Contains("function MarkerTracker(marker, map, opts)", Host.Scripts(html));
        // The store's hidden field is written back with the posted value.
        Assert.Contains("<input type=\"hidden\" id=\"subgurim_GMap1_Store\" name=\"subgurim_GMap1_Store\" value=\"color~_~blue\">", html);
    }
}

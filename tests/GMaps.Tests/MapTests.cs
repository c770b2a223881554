/*
 * Checks that a plain map page writes its container, the API script with its key, the map's
 * creation and its centre call, and that a page without a key fails with a 500 whose body asks for
 * one.
 */
using Xunit;

[Collection("host")]
public class MapTests
{
    [Fact]
    public void Job01_ShowsTheMapWithItsKeyCenterZoomAndType()
    {
        string html = Host.Get("/Job01.aspx");
        Assert.Contains("<div id=\"subgurim_GMap1\" style=\"width:640px;height:480px;\">", html);
        Assert.Contains("<script src=\"http://maps.google.com/maps?file=api&v=2&key=TEST-KEY\"", html);
        Assert.Contains("subgurim_GMap1 = new GMap2(mapDOM);", html);
        Assert.Contains("subgurim_GMap1.setCenter(new GLatLng(40.5, -3.25), 7, G_SATELLITE_MAP);", html);
        Assert.Matches(@"new GMarker\(new GLatLng\(40.5,-3.25\)\);marker_\w+\.id", html);
        Assert.Contains("Powered By Subgurim", html);
    }

    [Fact]
    public void Job01_WithoutAKeyTheMapAsksForOne()
    {
        var (status, body) = Host.Fail("/nokey/Map.aspx");
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, status);
        Assert.Contains("You need to set the GoogleMaps API Key", body);
    }
}

/*
 * Checks server-side geocoding and nearby-place lookups, both through pages on the shared host and
 * by calling GMap.geoCodeRequest, inverseGeocodingManager and geoName.getElevation directly in the
 * test process. The expected names, postal codes, distances and elevations are the fixed answers
 * of the services these tests run against. One test points the process's default web proxy at a
 * port that does not answer, to get a failed request, and restores it afterwards.
 */
using Subgurim.Controles;
using Xunit;

/// <summary>Jobs 13 and 14 against the geocoder and GeoNames stand-in (stubs/GeoServer.cs).</summary>
[Collection("host")]
public class GeoTests
{
    [Fact]
    public void Job13_ServerSideGeocoding()
    {
        string html = Host.Get("/Job13.aspx");
        // Each page line is a label, a colon and pipe-separated fields ending in
        // latitude,longitude; an address the geocoder does not know gives its status name.
        Assert.Contains("found:True|200|Puerta del Sol, 28013 Madrid, Spain|8|ES|Comunidad de Madrid|Madrid|Madrid|Puerta del Sol|28013|40.4169,-3.7035<", html);
        Assert.Contains("unknown:UnknownAddress<", html);
        // The CSV form keeps four fields, the first two the same 200 and 8 that the full answer
        // carries.
        Assert.Contains("csv:200,8,39.8628,-4.0273<", html);
        // the geocoder gets the place's name as it is written
        Assert.Equal("08907", GMap.geoCodeRequest("L'Hospitalet", "K").Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.PostalCode.PostalCodeNumber);
    }

    [Fact]
    public void Job14_NearbyPlacesAndElevation()
    {
        string html = Host.Get("/Job14.aspx");
        Assert.Contains("places:Puerta del Sol (Spain, 1.9 km from 40.4,-3.7);Getafe (Spain, 10.9 km from 40.4,-3.7);<", html);
        // no place near enough for srtm3, so gtopo30 answers
        Assert.Contains("elevation:620<", html);
    }

    [Fact]
    public void GeocodingWithoutAKeyAsksNothing()
    {
        // With an empty key the call returns null instead of a result.
        Assert.Null(GMap.geoCodeRequest("Toledo", ""));
    }

    [Fact]
    public void CountryCodeAndViewportSteerTheGeocoder()
    {
        // A country code or a viewport changes which Madrid is found: without either the result is
        // in ES, with "us" in US, and the New Mexico bounds give postal code 87010.
        Assert.Equal("ES", GMap.geoCodeRequest("Madrid", "K").Placemark.AddressDetails.Country.CountryNameCode);
        Assert.Equal("US", GMap.geoCodeRequest("Madrid", "K", "us").Placemark.AddressDetails.Country.CountryNameCode);
        var newMexico = new GLatLngBounds(new GLatLng(34, -108), new GLatLng(37, -104));
        GeoCode found = GMap.geoCodeRequest("Madrid", "K", newMexico);
        Assert.Equal("87010", found.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.PostalCode.PostalCodeNumber);
        // an XML serializer writes the result and reads it back
        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(GeoCode));
        var xml = new System.IO.StringWriter();
        serializer.Serialize(xml, found);
        // The XML round trip shows that GeoCode and its nested address classes serialize and
        // deserialize with XmlSerializer.
        var copy = (GeoCode)serializer.Deserialize(new System.IO.StringReader(xml.ToString()));
        Assert.Equal("87010", copy.Placemark.AddressDetails.Country.AdministrativeArea.SubAdministrativeArea.Locality.PostalCode.PostalCodeNumber);
        // With json output the raw text comes back, starting with the query name and the status
        // code.
        Assert.StartsWith("{\"name\":\"Madrid\",\"Status\":{\"code\":200,", GMap.geoCodeRequest("Madrid", "K", GeoCode.outputEnum.json, newMexico));
    }

    [Fact]
    public void NearbyPlacesHonourRadiusAndRows()
    {
        var point = new GLatLng(40.4, -3.7);
        // A radius of 50 with at most 2 rows keeps the two nearest places, nearest first, and each
        // result keeps a reference to the queried point.
        var places = new inverseGeocodingManager(point, 50, 2).inverseGeoCodeRequest().geonames;
        Assert.Equal(new[] { "Puerta del Sol", "Getafe" }, places.ConvertAll(p => p.name));
        Assert.Same(point, places[1].initialPoint);
        // Without a row limit three places fall within radius 50, and only one within 5.
        Assert.Equal(3, new inverseGeocodingManager(point, 50).inverseGeoCodeRequest().geonames.Count);
        Assert.Single(new inverseGeocodingManager(point, 5).inverseGeoCodeRequest().geonames);
    }

    [Fact]
    public void ElevationComesFromSrtm3WhenAPlaceIsNear()
    {
        Assert.Equal(650, geoName.getElevation(new GLatLng(40.417, -3.703)));
        // a service that can't be reached gives no elevation
        var proxy = System.Net.WebRequest.DefaultWebProxy;
        // The default proxy belongs to the whole process, so it is restored in finally; Host's
        // clients set Proxy to null and are not affected.
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:9");
        try { Assert.Equal(int.MinValue, geoName.getElevation(new GLatLng(40.417, -3.703))); }
        finally { System.Net.WebRequest.DefaultWebProxy = proxy; }
    }
}

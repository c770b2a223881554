/*
 * Stand-in, on loopback, for the two outside services the library calls: the Maps geocoder
 * (GET http://maps.google.com/maps/geo?q=..&output=xml|kml|csv|json&key=..[&gl=..][&ll=..&spn=..])
 * and GeoNames (GET http://ws.geonames.org/findNearbyPlaceName?lat=..&lng=..[&radius=..][&maxRows=..],
 * srtm3?lat=..&lng=.., gtopo30?lat=..&lng=..). The library's requests reach it through the
 * <system.net><defaultProxy> setting, so each request line carries the absolute URL; it answers by
 * host and path from the places in gazetteer.tsv.  Usage: mono GeoServer.exe PORT gazetteer.tsv
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

class Place
{
    public string Name, CountryCode, CountryName, AdminArea, SubAdminArea, Locality, Street, PostalCode;
    public double Lat, Lng;
    public int Elevation;

    public string Address { get { return string.Format("{0}, {1} {2}, {3}", Street, PostalCode, Locality, CountryName); } }
    public string Words { get { return string.Join(" ", Name, Street, PostalCode, Locality, SubAdminArea, AdminArea, CountryName, CountryCode).ToLowerInvariant(); } }

    /// <summary>Great-circle distance in km.</summary>
    public double DistanceTo(double lat, double lng)
    {
        double r = Math.PI / 180, dLat = (lat - Lat) * r, dLng = (lng - Lng) * r;
        double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Lat * r) * Math.Cos(lat * r) * Math.Pow(Math.Sin(dLng / 2), 2);
        return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }
}

static class GeoServer
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    static List<Place> places;

    static void Main(string[] args)
    {
        places = File.ReadAllLines(args[1]).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')).Select(f => new Place {
            Name = f[0], CountryCode = f[1], CountryName = f[2], AdminArea = f[3], SubAdminArea = f[4], Locality = f[5], Street = f[6], PostalCode = f[7],
            Lat = double.Parse(f[8], Invariant), Lng = double.Parse(f[9], Invariant), Elevation = int.Parse(f[10], Invariant) }).ToList();
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        while (true)
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                try { Answer(stream); } catch (Exception e) { Console.Error.WriteLine(e); }
            }
        }
    }

    static void Answer(NetworkStream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string requestLine = reader.ReadLine();
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        var url = new Uri(requestLine.Split(' ')[1]);
        var query = HttpUtility.ParseQueryString(url.Query);
        string type = "text/plain", body;
        int status = 200;
        switch (url.Host + url.AbsolutePath)
        {
            case "maps.google.com/maps/geo":
                body = Geocode(query, ref type);
                break;
            case "ws.geonames.org/findNearbyPlaceName":
                type = "text/xml";
                body = Nearby(query);
                break;
            case "ws.geonames.org/srtm3":
                body = Elevation(query, 5);
                break;
            case "ws.geonames.org/gtopo30":
                body = Elevation(query, 1000);
                break;
            default:
                status = 404;
                body = "not served here";
                break;
        }
        byte[] content = Encoding.UTF8.GetBytes(body);
        byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.0 {0} {1}\r\nContent-Type: {2}; charset=utf-8\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
            status, status == 200 ? "OK" : "Not Found", type, content.Length));
        stream.Write(head, 0, head.Length);
        stream.Write(content, 0, content.Length);
    }

    static double Number(NameValueCollection query, string name, double otherwise)
    {
        double value;
        return double.TryParse(query[name], NumberStyles.Float, Invariant, out value) ? value : otherwise;
    }

    // ---- geocoder ----

    static string Geocode(NameValueCollection query, ref string type)
    {
        string q = (query["q"] ?? string.Empty).Trim();
        string output = query["output"] ?? "xml";
        // Only checks that a key is present, so any non-empty key passes, while the real geocoder
        // answers 610 for a key it does not accept.
        int code = string.IsNullOrEmpty(query["key"]) ? 610 : q.Length == 0 ? 601 : 200;
        Place place = code == 200 ? Match(q, query) : null;
        if (code == 200 && place == null) code = 602;
        // Accuracy here is only ever 0, 4 or 8, depending on whether a place matched and whether
        // it has a street, while the real service grades addresses on a finer scale.
        int accuracy = place == null ? 0 : string.IsNullOrEmpty(place.Street) ? 4 : 8;

        switch (output)
        {
            case "csv":
                return string.Format(Invariant, "{0},{1},{2},{3}", code, accuracy, place == null ? 0 : place.Lat, place == null ? 0 : place.Lng);
            case "json":
                type = "application/json";
                return Json(q, code, accuracy, place);
            default:
                type = output == "kml" ? "application/vnd.google-earth.kml+xml" : "text/xml";
                return Kml(q, code, accuracy, place);
        }
    }

    /// <summary>The place whose words hold every word of the query, those in the asked country
    /// (gl) or viewport (ll, spn) first.</summary>
    static Place Match(string q, NameValueCollection query)
    {
        string[] words = q.ToLowerInvariant().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        string gl = (query["gl"] ?? string.Empty).ToUpperInvariant();
        string[] ll = (query["ll"] ?? string.Empty).Split(','), spn = (query["spn"] ?? string.Empty).Split(',');
        Func<Place, bool> inViewport = p => ll.Length == 2 && spn.Length == 2 &&
            Math.Abs(p.Lat - double.Parse(ll[0], Invariant)) <= double.Parse(spn[0], Invariant) / 2 &&
            Math.Abs(p.Lng - double.Parse(ll[1], Invariant)) <= double.Parse(spn[1], Invariant) / 2;
        // Matching is by substring, since every query word must occur somewhere in the place's
        // joined fields, so "par" finds Paris. Only the first place after ordering is returned,
        // whereas the real geocoder parses addresses and can return several placemarks.
        return places.Where(p => words.All(w => p.Words.Contains(w)))
            .OrderByDescending(p => p.CountryCode == gl)
            .ThenByDescending(inViewport)
            .FirstOrDefault();
    }

    static string XmlEscape(string s) { return System.Security.SecurityElement.Escape(s); }

    static string Kml(string q, int code, int accuracy, Place p)
    {
        var sb = new StringBuilder();
        sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<kml xmlns=\"http://earth.google.com/kml/2.0\"><Response>");
        sb.AppendFormat("<name>{0}</name><Status><code>{1}</code><request>geocode</request></Status>", XmlEscape(q), code);
        if (p != null)
        {
            sb.AppendFormat("<Placemark id=\"p1\"><address>{0}</address>", XmlEscape(p.Address));
            sb.AppendFormat("<AddressDetails Accuracy=\"{0}\" xmlns=\"urn:oasis:names:tc:ciq:xsdschema:xAL:2.0\"><Country><CountryNameCode>{1}</CountryNameCode><CountryName>{2}</CountryName>", accuracy, XmlEscape(p.CountryCode), XmlEscape(p.CountryName));
            sb.AppendFormat("<AdministrativeArea><AdministrativeAreaName>{0}</AdministrativeAreaName><SubAdministrativeArea><SubAdministrativeAreaName>{1}</SubAdministrativeAreaName>", XmlEscape(p.AdminArea), XmlEscape(p.SubAdminArea));
            sb.AppendFormat("<Locality><LocalityName>{0}</LocalityName><Thoroughfare><ThoroughfareName>{1}</ThoroughfareName></Thoroughfare><PostalCode><PostalCodeNumber>{2}</PostalCodeNumber></PostalCode></Locality>", XmlEscape(p.Locality), XmlEscape(p.Street), XmlEscape(p.PostalCode));
            sb.Append("</SubAdministrativeArea></AdministrativeArea></Country></AddressDetails>");
            sb.AppendFormat(Invariant, "<Point><coordinates>{0},{1},0</coordinates></Point></Placemark>", p.Lng, p.Lat);
        }
        return sb.Append("</Response></kml>").ToString();
    }

    static string JsonString(string s) { return "\"" + HttpUtility.JavaScriptStringEncode(s) + "\""; }

    static string Json(string q, int code, int accuracy, Place p)
    {
        var sb = new StringBuilder();
        sb.AppendFormat("{{\"name\":{0},\"Status\":{{\"code\":{1},\"request\":\"geocode\"}}", JsonString(q), code);
        if (p != null)
        {
            sb.AppendFormat(",\"Placemark\":[{{\"id\":\"p1\",\"address\":{0},\"AddressDetails\":{{\"Accuracy\":{1},\"Country\":{{\"CountryNameCode\":{2},\"CountryName\":{3},", JsonString(p.Address), accuracy, JsonString(p.CountryCode), JsonString(p.CountryName));
            sb.AppendFormat("\"AdministrativeArea\":{{\"AdministrativeAreaName\":{0},\"SubAdministrativeArea\":{{\"SubAdministrativeAreaName\":{1},", JsonString(p.AdminArea), JsonString(p.SubAdminArea));
            sb.AppendFormat("\"Locality\":{{\"LocalityName\":{0},\"Thoroughfare\":{{\"ThoroughfareName\":{1}}},\"PostalCode\":{{\"PostalCodeNumber\":{2}}}}}}}}}}}}},", JsonString(p.Locality), JsonString(p.Street), JsonString(p.PostalCode));
            sb.AppendFormat(Invariant, "\"Point\":{{\"coordinates\":[{0},{1},0]}}}}]", p.Lng, p.Lat);
        }
        return sb.Append("}").ToString();
    }

    // ---- GeoNames ----

    static string Nearby(NameValueCollection query)
    {
        double lat = Number(query, "lat", 0), lng = Number(query, "lng", 0);
        double radius = Number(query, "radius", 20);
        int maxRows = (int)Number(query, "maxRows", 10);
        var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\n<geonames>");
        // Each id is the place's 1-based row in the gazetteer, and every place is reported with
        // feature class P and code PPL, not GeoNames' own ids and codes.
        foreach (var near in places.Select(p => new { place = p, distance = p.DistanceTo(lat, lng) }).Where(x => x.distance <= radius).OrderBy(x => x.distance).Take(maxRows))
        {
            sb.AppendFormat(Invariant, "<geoname><name>{0}</name><lat>{1}</lat><lng>{2}</lng><geonameId>{3}</geonameId><countryCode>{4}</countryCode><countryName>{5}</countryName><fcl>P</fcl><fcode>PPL</fcode><distance>{6:0.0000}</distance></geoname>",
                XmlEscape(near.place.Name), near.place.Lat, near.place.Lng, places.IndexOf(near.place) + 1, near.place.CountryCode, XmlEscape(near.place.CountryName), near.distance);
        }
        return sb.Append("</geonames>").ToString();
    }

    /// <summary>The elevation of the nearest place within reach km, or nothing.</summary>
    static string Elevation(NameValueCollection query, double reach)
    {
        double lat = Number(query, "lat", 0), lng = Number(query, "lng", 0);
        Place nearest = places.OrderBy(p => p.DistanceTo(lat, lng)).First();
        // A point farther than reach from every place gives an empty body, while GeoNames answers
        // such points with a number that marks missing data.
        return nearest.DistanceTo(lat, lng) <= reach ? nearest.Elevation.ToString(Invariant) : string.Empty;
    }
}

/*
 * Holds a latitude/longitude rectangle as a southwest and a northeast corner and answers
 * containment, span, center and fit-zoom questions about it. Containment is checked on each axis
 * separately with inclusive comparisons. The extend method moves at most one edge per axis, and
 * only when the point lies outside. Longitudes are compared as plain numbers, with no wrapping
 * across ±180. Bounds round-trip through a "sw;ne" text form. Factory helpers build bounds from
 * polyline or polygon points by seeding both corners with the first point and extending over the
 * rest.
 */
using System;

namespace Subgurim.Controles;

/// <summary>
/// Bounding box when working with square or rectangular regions around the earth.
/// </summary>
[Serializable()]
public class GLatLngBounds
{
    private GLatLng _sw;
    /// <summary>
    /// Returns the geographical coordinates of the current viewport's southwest corner.
    /// </summary>
    protected GLatLng sw
    {
        get
        {
            return _sw;
        }
        set
        {
            _sw = value;
        }
    }

    private GLatLng _ne;
    /// <summary>
    /// Returns the geographical coordinates of the current viewport's northeast corner.
    /// </summary>
    protected GLatLng ne
    {
        get
        {
            return _ne;
        }
        set
        {
            _ne = value;
        }
    }

    /// <summary>
    /// Creates an empty GLatLngBounds.
    /// </summary>
    public GLatLngBounds()
    {
    }
    /// <summary>
    /// Creates a GLatLngBounds with the given .
    /// </summary>
    /// <param name="sw">GLatLng that will be the southwest.</param>
    /// <param name="ne">GLatLng that will be the northeast corner of this region.</param>
    public GLatLngBounds(GLatLng sw, GLatLng ne)
    {
        // Both corners are copied into new GLatLng objects because extend later writes to ne and
        // sw in place. Without the copies, extending would change the caller's points, and in
        // GetLatLngBoundsFromPolyline the two corners would be the same object.
        this.sw = new GLatLng(sw.lat, sw.lng);
        this.ne = new GLatLng(ne.lat, ne.lng);
    }

    /// <summary>
    /// Returns whether or not the two bounds are equal, meaning they have the same corners.
    /// </summary>
    /// <param name="latlngbounds">GLatLngBounds to compare.</param>
    public bool equals(GLatLngBounds latlngbounds)
    {
        return sw == latlngbounds.sw && ne == latlngbounds.ne;
    }

    /// <summary>
    /// Returns whether or not the two bounds overlap.
    /// </summary>
    /// <param name="latlngbounds">GLatLngBounds to compare.</param>
    public bool insersects(GLatLngBounds latlngbounds)
    {
        // The boxes overlap when their ranges overlap on both axes; touching edges count.
        return sw.lat <= latlngbounds.ne.lat && latlngbounds.sw.lat <= ne.lat && sw.lng <= latlngbounds.ne.lng && latlngbounds.sw.lng <= ne.lng;
    }
    /// <summary>
    /// Returns whether or not the passed bounds are contained within the first GLatLngBounds.
    /// </summary>
    /// <param name="latlngbounds">GLatLngBounds to compare.</param>
    public bool containsBounds(GLatLngBounds latlngbounds)
    {
        // Containment needs both of the other box's corners inside this box, and points on an edge
        // count as inside.
        return contains(latlngbounds.sw) && contains(latlngbounds.ne);
    }

    /// <summary>
    /// Gets southwest corner of this bounds.
    /// </summary>
    /// <returns>Southwest corner.</returns>
    public GLatLng getSouthWest()
    {
        return sw;
    }

    /// <summary>
    /// Gets northeast corner of this bounds.
    /// </summary>
    /// <returns>Northeast corner.</returns>
    public GLatLng getNorthEast()
    {
        return ne;
    }

    /// <summary>
    /// Converts a GLatLngBounds to a GLatLng that represents the width and height of this bounds.
    /// </summary>
    /// <returns>Contains the width and height of this bounds.</returns>
    public GLatLng toSpan()
    {
        // The span is taken per axis as ne minus sw. For example, sw (10,20) and ne (14,30) give
        // (4,10).
        return new GLatLng(ne.lat - sw.lat, ne.lng - sw.lng);
    }

    /// <summary>
    /// Checks if this bounds includes the full latitude setted.
    /// </summary>
    public bool isFullLat()
    {
        // This needs exact equality with the poles; a north edge of 89.999 does not count.
        return ne.lat == 90 && sw.lat == -90;
    }

    /// <summary>
    /// Checks if this bounds includes the full longitude setted.
    /// </summary>
    public bool isFullLng()
    {
        return ne.lng == 180 && sw.lng == -180;
    }

    /// <summary>
    /// Checks if this bounds is not setted.
    /// </summary>
    public bool isEmpty()
    {
        // The null checks come first so the corner comparison never sees a missing corner. Bounds
        // made with the parameterless constructor are therefore empty.
        return (sw == null) || (ne == null) || sw == ne;
    }

    /// <summary>
    /// Returns the center of this bounds.
    /// </summary>
    public GLatLng getCenter()
    {
        // The center is the southwest corner plus half the span, using GLatLng's operators. With
        // sw (10,20) and ne (14,30) that is (10,20) + (2,5) = (12,25).
        return sw + toSpan() / 2;
    }

    /// <summary>
    /// Extends this bounds to contain the given point.
    /// </summary>
    /// <param name="latlng">point to extend this bounds to.</param>
    public void extend(GLatLng latlng)
    {
        // Each axis is handled on its own, so a point outside on both axes moves one latitude edge
        // and one longitude edge.
        extendLatitude(latlng);
        extendLongitude(latlng);
    }

    /// <summary>
    /// Extends this bounds to contain the given latitude.
    /// </summary>
    /// <param name="latlng">point to extend the latitude.</param>
    private void extendLatitude(GLatLng latlng)
    {
        // A point north of the box raises ne.lat; any other point outside in latitude must be
        // south of it and lowers sw.lat. For a box with latitudes 10..14, a point at 20 sets
        // ne.lat to 20 and a point at 5 sets sw.lat to 5.
        if (!containsLatitude(latlng))
        {
            if (latlng.lat > this.ne.lat)
            {
                this.ne.lat = latlng.lat;
                //aumenta el norte
            }
            else
            {
                this.sw.lat = latlng.lat;
            }
        }
    }

    /// <summary>
    /// Extends this bounds to contain the given longitude.
    /// </summary>
    /// <param name="latlng">point to extend the longitude.</param>
    private void extendLongitude(GLatLng latlng)
    {
        if (!containsLongitude(latlng))
        {
            // The longitude edge on the point's side moves, as for latitude. For longitudes 20..30,
            // a point at 35 sets ne.lng to 35 and a point at 12 sets sw.lng to 12; a box of one
            // point, as GetLatLngBoundsFromPolyline starts with, grows on the right side too.
            if (latlng.lng > ne.lng)
            {
                ne.lng = latlng.lng;
            }
            else
            {
                sw.lng = latlng.lng;
            }
        }
    }

    /// <summary>
    /// Returns whether or not this point is contained by the bounds.
    /// </summary>
    /// <param name="latlng">point to check in.</param>
    /// <returns>true or false</returns>
    public bool contains(GLatLng latlng)
    {
        // The point must pass both axis tests.
        bool containsLatitude = this.containsLatitude(latlng);
        bool containsLongitude = this.containsLongitude(latlng);
        return (containsLatitude && containsLongitude);
    }

    /// <summary>
    /// Returns whether or not the longitude is within the southwest and northeast borders.
    /// </summary>
    /// <param name="latlng">point where the longitude is in.</param>
    /// <returns>true or false.</returns>
    private bool containsLongitude(GLatLng latlng)
    {
        return (latlng.lng <= ne.lng) && (latlng.lng >= sw.lng);
    }

    /// <summary>
    /// Returns whether or not the latitude is within the southwest and northeast borders.
    /// </summary>
    /// <param name="latlng">point where the latitude is in.</param>
    /// <returns>true or false.</returns>
    private bool containsLatitude(GLatLng latlng)
    {
        return (latlng.lat <= ne.lat) && (latlng.lat >= sw.lat);
    }

    /// <summary>
    /// Returns an integer representing the zoom level that would fit the specified width and height.
    /// </summary>
    /// <param name="width">width in pixels of the div.</param>
    /// <param name="height">height in pixels of the div.</param>
    /// <returns>the nearest zoom that would contain this latlngbounds.</returns>
    internal int getBoundsZoomLevel(double width, double height)
    {
        // Each axis is turned into degrees per 256-pixel tile; the helper then pads that by 10%
        // and takes the zoom as log2 of the full range (180 for latitude, 360 for longitude) over
        // it. The smaller zoom wins and is floored. For a 36° longitude span over 512 px, 18 is
        // padded to 19.8 and log2(360/19.8) gives about 4.18. For an 18° latitude span over 256
        // px, log2(180/19.8) gives about 3.18. The result is 3.
        double lat_diff = ((getNorthEast().lat - getSouthWest().lat) * 256 / height);
        double lng_diff = ((getNorthEast().lng - getSouthWest().lng) * 256 / width);
        double lat_zoom = getBoundsZoomLevelAux(lat_diff, 0.1, 180);
        double lng_zoom = getBoundsZoomLevelAux(lng_diff, 0.1, 360);
        double zoom = Math.Min(lat_zoom, lng_zoom);
        return (int)Math.Floor(zoom);
    }

    private static double getBoundsZoomLevelAux(double distance, double offset, double degrees)
    {
        // Taking the absolute value keeps the distance positive even when the corners are given in
        // reverse order.
        distance = Math.Abs(distance);
        distance += offset * distance;
        return Math.Log(degrees / distance, 2);
    }
    /// <summary>
    /// Serializes this LatLngBounds.
    /// </summary>
    public string Serialize()
    {
        return Serialize(this);
    }
    /// <summary>
    /// Serializes a LatLngBounds
    /// </summary>
    /// <param name="latLngBounds">LatLngBounds to serialize.</param>
    public static string Serialize(GLatLngBounds latLngBounds)
    {
        // Both corners must be set, because each is serialized directly.
        return string.Format("{0};{1}", latLngBounds.sw.Serialize(), latLngBounds.ne.Serialize());
    }
    /// <summary>
    /// DeSerializes a Serialized LatLngBounds.
    /// </summary>
    /// <param name="serializedLatLngBounds">Serialized LatLngBounds.</param>
    public static GLatLngBounds DeSerialize(string serializedLatLngBounds)
    {
        // The method returns null for null or empty input, and whenever splitting on ';' does not
        // give exactly two parts.
        if (!string.IsNullOrEmpty(serializedLatLngBounds))
        {
            string[] arrPoints = serializedLatLngBounds.Split(';');
            if (arrPoints.Length == 2)
            {
                GLatLng sw = GLatLng.DeSerialize(arrPoints[0]);
                GLatLng ne = GLatLng.DeSerialize(arrPoints[1]);
                return new GLatLngBounds(sw, ne);
            }
        }
        return null;
    }
    /// <summary>
    /// Creates a LatLngBounds from a polyline.
    /// </summary>
    /// <param name="polyline">GPolyline that will be used.</param>
    public static GLatLngBounds GetLatLngBoundsFromPolyline(GPolyline polyline)
    {
        // An empty polyline returns null. The loop visits the first point again, which changes
        // nothing because it already lies on both corners.
        if (polyline.points.Count > 0)
        {
            GLatLng point0 = (polyline.points[0]);
            GLatLngBounds latLngBounds = new GLatLngBounds(point0, point0);
            foreach (GLatLng point in polyline.points)
            {
                latLngBounds.extend(point);
            }
            return latLngBounds;
        }
        return null;
    }
    /// <summary>
    /// Creates a LatLngBounds from a polygon.
    /// </summary>
    /// <param name="polygon">GPolygon that will be used.</param>
    public static GLatLngBounds GetLatLngBoundsFromPolygon(GPolygon polygon)
    {
        // The polygon is converted to a GPolyline and measured the same way.
        return GetLatLngBoundsFromPolyline(new GPolyline(polygon));
    }

    public override string ToString()
    {
        return string.Format("new GLatLngBounds({0}, {1})", getSouthWest().ToString("new"), getNorthEast().ToString("new"));
    }
}

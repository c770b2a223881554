/*
 * Holds the options for a tile overlay and writes them as a JSON-style object. GTileLayer also
 * reads the URL template directly when it builds its getTileUrl function.
 */
using Subgurim.Helpers;
using Subgurim.Web;
using System;

namespace Subgurim.Controles;
/// <summary>
/// Represents the TileLayer Options.
/// </summary>
[Serializable()]
public class GTileLayerOptions
{
    private double _opacity = 1.0;
    /// <summary>
    /// Set this option to anything between 0 and 1 to change the opacity of the div in which the tiles are drawn.
    /// </summary>
    public double opacity
    {
        get
        {
            return _opacity;
        }
        set
        {
            // The value is clamped to the 0..1 range on assignment: 1.5 is stored as 1, -0.2 as 0,
            // and 0.4 stays 0.4.
            _opacity = (value < 0 ? 0 : (value > 1 ? 1 : value));
        }
    }

    private bool _isPng = true;
    /// <summary>
    /// Indicates whether or not the tiles have a transparent background.
    /// </summary>
    public bool isPng
    {
        get
        {
            return _isPng;
        }
        set
        {
            _isPng = value;
        }
    }

    private string _tileUrlTemplate;
    /// <summary>
    /// Template with '{X}', '{Y}' and '{Z}' parameters that specify a tile's URL.
    /// </summary>
    public string tileUrlTemplate
    {
        get
        {
            return _tileUrlTemplate;
        }
        set
        {
            _tileUrlTemplate = value;
        }
    }

    private cursor _draggingCursor;
    /// <summary>
    /// Specifies the cursor to appear when the map is being dragged.
    /// </summary>
    public cursor draggingCursor
    {
        get
        {
            return _draggingCursor;
        }
        set
        {
            _draggingCursor = value;
        }
    }

    public override string ToString()
    {
        JSONCollection json = new JSONCollection();
        // The template and the PNG flag are added with no condition, so they appear even when they
        // hold their default values.
        json.Add("tileUrlTemplate", tileUrlTemplate, typeof(string));
        json.Add("isPng", isPng, typeof(bool));
        // Opacity is formatted with GMapHelper.UsCulture rather than the server's current culture,
        // so the number's text does not depend on the host's settings.
        json.Add("opacity", opacity.ToString(GMapHelper.UsCulture));
        // The cursor is written only when it is something other than cursor.none.
        json.Add("draggingCursor", draggingCursor, draggingCursor != cursor.none, typeof(string));
        return json.ToString();
    }
}

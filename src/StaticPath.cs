/*
 * Turns a list of points, plus an optional color, alpha and weight, into the path parameter text
 * of a static map image request. The color is kept as bare hex digits, alpha and weight use -1 to
 * mean unset, and each is included only when set. The style entries come first, followed by the
 * points.
 */
using System.Collections.Generic;
using Subgurim.Helpers;
using Subgurim.Web;
using Drawing = System.Drawing;
using System;

namespace Subgurim.Controles;
[Serializable()]
public class StaticPath
{
    private List<GLatLng> _points = new List<GLatLng>();
    /// <summary>
    /// Point collection.
    /// </summary>
    public List<GLatLng> points
    {
        get { return _points; }
        set { _points = value; }
    }

    private string _sColor = string.Empty;
    private string sColor
    {
        get
        {
            return _sColor;
        }
        set
        {
            // The color passes through GMapHelper.SetColor and then loses its leading '#', so the
            // stored value is bare hex digits ready to follow "0x".
            _sColor = GMapHelper.SetColor(value).TrimStart('#');
        }
    }

    /// <summary>
    /// Gets or Sets the net color.
    /// </summary>
    public Drawing.Color colorNet
    {
        get
        {
            return GMapHelper.GetColorFromString(sColor);
        }
        set
        {
            sColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    /// <summary>
    /// The starting value -1 means unset. Once assigned, alpha is clamped to 0..255, so it cannot
    /// go back to unset through the property.
    /// </summary>
    private int _alpha = -1;
    /// <summary>
    /// Gets or Sets the opacity.
    /// </summary>
    public int alpha
    {
        get
        {
            return _alpha;
        }
        set
        {
            _alpha = (value > 255 ? 255 : (value < 0 ? 0 : value));
        }
    }

    private string alphaString
    {
        get
        {
            if (alpha < 0)
            {
                return string.Empty;
            }
            // The hex text is uppercase and padded to two characters: 10 gives "A", then "0A"; 200
            // gives "C8".
            string alpha_str = alpha.ToString("X");
            if (alpha_str.Length == 1)
            {
                alpha_str = "0" + alpha_str;
            }
            return alpha_str;
        }
    }

    private int _weight = -1;
    /// <summary>
    /// Polyline thickness.
    /// </summary>
    public int weight
    {
        get
        {
            return _weight;
        }
        set
        {
            _weight = value;
        }
    }

    /// <summary>
    /// Return a string in a format passable to a StaticMap.
    /// </summary>
    public override string ToString()
    {
        // A path needs at least two points; with fewer, nothing is produced.
        if (points.Count >= 2)
        {
            AdvancedCollection main = new AdvancedCollection();
            main.NameValueSeparator = ":";
            main.NameValuesSeparator = ",";
            if (!string.IsNullOrEmpty(sColor))
            {
                // Without an alpha the entry is rgb; with one, alpha is appended to the color
                // under rgba. Color "FF0000" with alpha 128 gives rgba with 0xFF000080.
                if (string.IsNullOrEmpty(alphaString))
                {
                    main.Add("rgb", "0x" + sColor);
                }
                else
                {
                    main.Add("rgba", "0x" + sColor + alphaString);
                }
            }

            // The default weight of -1 is left out, but a weight of 0 is still written.
            if (weight >= 0)
            {
                main.Add("weight", weight.ToString());
            }
            // The points are joined with '|', and a leading '|' separates them from the style
            // entries before them.
            AdvancedCollection puntos = new AdvancedCollection();
            puntos.NameValuesSeparator = "|";
            puntos.StartOfCollection = "|";
            puntos.Fill(points);
            return main.ToString() + puntos.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// StaticPath constructor.
    /// </summary>
    public StaticPath()
    {
    }
}

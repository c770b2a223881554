/*
 * Holds the colors, label text and star flag for a labeled marker icon and writes them as a
 * JSON-style object for the browser script. Each color property stores a "#RRGGBB" string when set
 * and parses it back with GMapHelper.GetColorFromString when read, so any alpha in the assigned
 * color is lost. A color field that was never assigned stays null and is left out of the output.
 * The label is written only when it is non-empty, and addStar only when it is true.
 */
using System;
using Drawing = System.Drawing;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles;
/// <summary>
/// Labeled icon's options.
/// </summary>
[Serializable()]
public class LabeledMarkerIconOptions
{
    private string _primaryColor;
    /// <summary>
    /// Primary color that will be used in the icon.
    /// </summary>
    public Drawing.Color primaryColor
    {
        get
        {
            return GMapHelper.GetColorFromString(_primaryColor);
        }
        set
        {
            // The color is formatted as two uppercase hex digits per channel. For example, R 255,
            // G 10, B 200 becomes "#FF0AC8", and the alpha channel is discarded.
            _primaryColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    private string _strokeColor;
    /// <summary>
    /// Stroke color that will be used in the icon.
    /// </summary>
    public Drawing.Color strokeColor
    {
        get
        {
            return GMapHelper.GetColorFromString(_strokeColor);
        }
        set
        {
            _strokeColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    private string _starPrimaryColor;
    /// <summary>
    /// Star's primary color that will be used in the icon.
    /// </summary>
    public Drawing.Color starPrimaryColor
    {
        get
        {
            return GMapHelper.GetColorFromString(_starPrimaryColor);
        }
        set
        {
            _starPrimaryColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    private string _starStrokeColor;
    /// <summary>
    /// Star's stroke color that will be used in the icon.
    /// </summary>
    public Drawing.Color starStrokeColor
    {
        get
        {
            return GMapHelper.GetColorFromString(_starStrokeColor);
        }
        set
        {
            _starStrokeColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    /// <summary>
    /// The label starts as an empty string, while the color fields start as null; both count as
    /// unset in ToString.
    /// </summary>
    private string _label = string.Empty;
    /// <summary>
    /// Label for the icon.
    /// </summary>
    public string label
    {
        get { return _label; }
        set { _label = value; }
    }

    private string _labelColor;
    /// <summary>
    /// Label's color.
    /// </summary>
    public Drawing.Color labelColor
    {
        get
        {
            return GMapHelper.GetColorFromString(_labelColor);
        }
        set
        {
            _labelColor = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
        }
    }

    private bool _addStar;
    /// <summary>
    /// True adds a star over the marker.
    /// </summary>
    public bool addStar
    {
        get
        {
            return _addStar;
        }
        set
        {
            _addStar = value;
        }
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public LabeledMarkerIconOptions()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="primaryColor">Primary color that will be used in the icon.</param>
    /// <param name="strokeColor">Stroke color that will be used in the icon.</param>
    /// <param name="label">Label for the icon.</param>
    /// <param name="labelColor">Label's color.</param>
    public LabeledMarkerIconOptions(System.Drawing.Color primaryColor, Drawing.Color strokeColor, string label, System.Drawing.Color labelColor) : this()
    {
        // Assigning through the properties converts each Color into its stored hex string.
        this.primaryColor = primaryColor;
        this.strokeColor = strokeColor;
        this.label = label;
        this.labelColor = labelColor;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="primaryColor">Primary color that will be used in the icon.</param>
    /// <param name="strokeColor">Stroke color that will be used in the icon.</param>
    /// <param name="label">Label for the icon.</param>
    /// <param name="labelColor">Label's color.</param>
    /// <param name="addStar">True adds a star over the marker.</param>
    /// <param name="starPrimaryColor">Star's primary color that will be used in the icon.</param>
    /// <param name="starStrokeColor">Star's stroke color that will be used in the icon.</param>
    public LabeledMarkerIconOptions(System.Drawing.Color primaryColor, Drawing.Color strokeColor, string label, System.Drawing.Color labelColor, bool addStar, System.Drawing.Color starPrimaryColor, Drawing.Color starStrokeColor) : this(primaryColor, strokeColor, label, labelColor)
    {
        // The star colors are stored even when addStar is false, and they are still written out,
        // because their output condition checks only that the string is non-empty.
        this.addStar = addStar;
        this.starPrimaryColor = starPrimaryColor;
        this.starStrokeColor = starStrokeColor;
    }

    public override string ToString()
    {
        JSONCollection c = new JSONCollection(false);
        // Each entry is written only when its color string was set.
        c.Add("primaryColor", _primaryColor, !string.IsNullOrEmpty(_primaryColor), typeof(string));
        c.Add("strokeColor", _strokeColor, !string.IsNullOrEmpty(_strokeColor), typeof(string));
        c.Add("starPrimaryColor", _starPrimaryColor, !string.IsNullOrEmpty(_starPrimaryColor), typeof(string));
        c.Add("starStrokeColor", _starStrokeColor, !string.IsNullOrEmpty(_starStrokeColor), typeof(string));
        c.Add("labelColor", _labelColor, !string.IsNullOrEmpty(_labelColor), typeof(string));
        c.Add("label", label, !string.IsNullOrEmpty(label), typeof(string));
        // The flag serves as both value and condition, so a false addStar is omitted rather than
        // written as false.
        c.Add("addStar", addStar, addStar, typeof(bool));
        return c.ToString();
    }
}

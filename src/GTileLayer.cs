using System.Text;
using System;

namespace Subgurim.Controles;
/// <summary>
/// Represents the set of overlay tiles to go into a TileLayer.
/// </summary>
[Serializable()]
public class GTileLayer
{
    private string _ID = string.Empty;
    /// <summary>
    /// ID that will be used in JavaScript to call this class.
    /// </summary>
    public string ID
    {
        get
        {
            // The ID is made only when it is still empty, from GMapHelper.GUniqueID, and is then
            // cached. Setting it to an empty string makes the next read generate a fresh one.
            if (string.IsNullOrEmpty(_ID))
            {
                _ID = ("GTileLayer_" + Subgurim.Web.GMapHelper.GUniqueID);
            }
            return _ID;
        }
        set
        {
            _ID = value;
        }
    }

    private GCopyrightCollection _copyrights = new GCopyrightCollection();
    /// <summary>
    /// Copyright used in this TileLayer.
    /// </summary>
    public GCopyrightCollection copyrights
    {
        get
        {
            return _copyrights;
        }
        set
        {
            _copyrights = value;
        }
    }

    private int _minResolution;
    /// <summary>
    /// Lowest zoom level at which to start showing the tile overlay.
    /// </summary>
    public int minResolution
    {
        get
        {
            return _minResolution;
        }
        set
        {
            _minResolution = value;
        }
    }

    private int _maxResolution;
    /// <summary>
    /// Highest zoom level up to which to show the tile overlay and go on to show the underlying map.
    /// </summary>
    public int maxResolution
    {
        get
        {
            return _maxResolution;
        }
        set
        {
            _maxResolution = value;
        }
    }

    private GTileLayerOptions _options = new GTileLayerOptions();
    public GTileLayerOptions options
    {
        get
        {
            return _options;
        }
        set
        {
            _options = value;
        }
    }

    /// <summary>
    /// Instantiates a new GTileLayer
    /// </summary>
    /// <param name="copyrights">Contains collection of copyrights.</param>
    /// <param name="minResolution">Lowest zoom level at which to start showing the tile overlay.</param>
    /// <param name="maxResolution">Highest zoom level up to which to show the tile overlay and go on to show the underlying map.</param>
    public GTileLayer(GCopyrightCollection copyrights, int minResolution, int maxResolution) : this(copyrights, minResolution, maxResolution, new GTileLayerOptions())
    { }

    /// <summary>
    /// Instantiates a new GTileLayer
    /// </summary>
    /// <param name="copyrights">Contains collection of copyrights.</param>
    /// <param name="minResolution">Lowest zoom level at which to start showing the tile overlay.</param>
    /// <param name="maxResolution">Highest zoom level up to which to show the tile overlay and go on to show the underlying map.</param>
    /// <param name="options">Contains tile layer options.</param>
    public GTileLayer(GCopyrightCollection copyrights, int minResolution, int maxResolution, GTileLayerOptions options)
    {
        // The collection and options objects are stored as the references passed in, so later
        // changes made through the caller's objects show up in the generated script.
        this.copyrights = copyrights;
        this.minResolution = minResolution;
        this.maxResolution = maxResolution;
        this.options = options;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append(copyrights);

        // After declaring the variable, the next statement builds getTileUrl(a,b) by replacing {X}
        // and {Y} with a.x and a.y and {Z} with b inside a quoted string. For example,
        // "tiles/{Z}/{X}_{Y}.png" becomes return 'tiles/'+b+'/'+a.x+'_'+a.y+'.png'. The template
        // must be non-null, because Replace is called on it directly.
        sb.AppendFormat("var {0} = {1};", ID, ToString("new"));

        // obtiene el codigo que hace lo de los {X}{Y}{Z}
        sb.AppendFormat("{0}.getTileUrl = \r\nfunction (a,b) \r\n{{\r\nreturn '{1}';\r\n}} ;\r\n", ID, options.tileUrlTemplate.Replace("{X}", "'+a.x+'").Replace("{Y}", "'+a.y+'").Replace("{Z}", "'+b+'"));

        return sb.ToString();
    }

    public string ToString(string parameter)
    {
        // Only the "new" parameter yields the constructor expression; any other value returns an
        // empty string.
        switch (parameter)
        {
            case "new":
                return string.Format("new GTileLayer({0},{1},{2}{3})", copyrights.ID, minResolution, maxResolution, options);
        }
        return string.Empty;
    }
}

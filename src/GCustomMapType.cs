/*
 * Emits browser script that declares a custom map type from tile layers, a projection, a name and
 * options, and then registers it on a given map object. The layer array's own script is written
 * first, then the GMapType variable that refers to the array by layers.ID, then the addMapType
 * call. The ID is created on first read and reused, so the declaration and the registration name
 * the same variable.
 */
using System.Text;
using System;

namespace Subgurim.Controles;
[Serializable()]
public class GCustomMapType
{
    private GMercatorProjection mercatorProjection;

    private string _ID = string.Empty;
    /// <summary>
    /// ID that will be used in JavaScript to call this class.
    /// </summary>
    public string ID
    {
        get
        {
            if (string.IsNullOrEmpty(_ID))
            {
                _ID = ("GCustomMapType_" + Subgurim.Web.GMapHelper.GUniqueID);
            }
            return _ID;
        }
        set
        {
            _ID = value;
        }
    }

    public GMercatorProjection projection
    {
        get
        {
            return mercatorProjection;
        }
        set
        {
            mercatorProjection = value;
        }
    }

    private GTileLayerArray _layers;
    public GTileLayerArray layers
    {
        get
        {
            return _layers;
        }
        set
        {
            _layers = value;
        }
    }

    private string _name;
    public string name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    private GCustomMapTypeOptions _options = new GCustomMapTypeOptions();
    public GCustomMapTypeOptions options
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
    /// The single layer is wrapped in a new array, so each instance starts with exactly one layer.
    /// </summary>
    public GCustomMapType(GTileLayer layer, GMercatorProjection projection, string name)
    {
        layers = new GTileLayerArray();
        layers.Add(layer);
        this.projection = projection;
        this.name = name;
    }

    public GCustomMapType(GTileLayer layer, GMercatorProjection projection, string name, GCustomMapTypeOptions options) : this(layer, projection, name)
    {
        this.options = options;
    }

    public string ToString(string source)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(layers); // los copyrigths codeados + funciones de los {X}{Y}{Z} de la layer incluidas

        // The projection and options are inserted through their own text forms. The options text
        // follows the quoted name directly, with no separator added here.
        sb.AppendFormat("var {0} = new GMapType({1},{2},'{3}'{4});", ID, layers.ID, projection, name, options);
        // The source is the script expression of the map object that receives the new type.
        sb.AppendFormat("{0}.addMapType({1});", source, ID);

        return sb.ToString();
    }
}

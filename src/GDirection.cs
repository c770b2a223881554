/*
 * Carries the settings for a directions request from one address to another and supplies the
 * client script that runs it. The C# side only stores options: labels, element ids, locale,
 * viewport and highway preferences, travel mode, and whether to clear the map. The script returned
 * by JS defines a Subgurim_GDirection object that reads the from and to text out of input
 * elements, builds a GDirections request on the map and reports errors. Subgurim_GDirection_load
 * is the single entry point that builds one of these objects and calls load on it.
 */
using System;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class GDirection
    {
        #region public (only get, no set)
        /// <summary>
        /// Travel modes the settings can request; driving is the default held in _travelMode.
        /// </summary>
        public enum GTravelModeEnum
        {
            G_TRAVEL_MODE_WALKING,
            G_TRAVEL_MODE_DRIVING
        }
        #endregion

        #region public autoGenerate
        /// <summary>
        /// Defaults to on. The four-element-id constructor turns it off, and the three-text
        /// constructor turns it on.
        /// </summary>
        public bool autoGenerate
        {
            get { return _autoGenerate; }
            set { _autoGenerate = value; }
        }
        private bool _autoGenerate = true;        
        #endregion

        #region public fromText
        public string fromText
        {
            get { return _fromText; }
            set { _fromText = value; }
        }
        /// <summary>
        /// Default label texts, replaced together by the three-text constructor.
        /// </summary>
        private string _fromText = "From: ";
        #endregion

        #region public toText
        public string toText
        {
            get { return _toText; }
            set { _toText = value; }
        }
        private string _toText = "To: ";
        #endregion

        #region public buttonText
        public string buttonText
        {
            get { return _buttonText; }
            set { _buttonText = value; }
        }
        private string _buttonText = "Go: ";
        #endregion

        #region public clearMap
        public bool clearMap
        {
            get { return _clearMap; }
            set { _clearMap = value; }
        }
        private bool _clearMap = false;
        #endregion

        #region public errorMessage
        public string errorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
        private string _errorMessage = ":(";
        #endregion

        #region public fromElementId
        public string fromElementId
        {
            get { return _fromElementId; }
            set { _fromElementId = value; }
        }
        /// <summary>
        /// Each of the four element-id fields calls GUniqueID separately, so every instance starts
        /// with four distinct ids. For example, if the counter stood at 4, the ids run from
        /// subgurim_4_ to subgurim_7_ in field order.
        /// </summary>
        private string _fromElementId = GMapHelper.GUniqueID;
        #endregion

        #region public toElementId
        public string toElementId
        {
            get { return _toElementId; }
            set { _toElementId = value; }
        }
        private string _toElementId = GMapHelper.GUniqueID;
        #endregion

        #region public buttonElementId
        public string buttonElementId
        {
            get { return _buttonElementId; }
            set { _buttonElementId = value; }
        }
        private string _buttonElementId = GMapHelper.GUniqueID; 
        #endregion

        #region public divElementId
        public string divElementId
        {
            get { return _divElementId; }
            set { _divElementId = value; }
        }
        private string _divElementId = GMapHelper.GUniqueID;
        #endregion

        #region public locale
        /// <summary>
        /// pass the locale string
        /// </summary>
        public string locale
        {
            get { return _locale; }
            set { _locale = value; }
        }
        /// <summary>
        /// Empty by default. The script's option builder skips a falsy locale, so an empty one is
        /// left out of the request.
        /// </summary>
        private string _locale = string.Empty;
        #endregion

        #region public preserveViewport
        /// <summary>
        /// Pass true if you don't want the map to reoriginalize the map viewport before computing the route. Default is false.
        /// </summary>
        public bool preserveViewport
        {
            get { return _preserveViewport; }
            set { _preserveViewport = value; }
        }
        /// <summary>
        /// preserveViewport and avoidHighways default to false, which the script's option builder
        /// treats as absent.
        /// </summary>
        private bool _preserveViewport;
        #endregion

        #region public avoidHighways
        /// <summary>
        /// Pass true to indicate a preference to avoid routes that use highways.
        /// </summary>
        public bool avoidHighways
        {
            get { return _avoidHighways; }
            set { _avoidHighways = value; }
        }
        private bool _avoidHighways;
        #endregion

        #region public travelMode
        /// <summary>
        /// Set this to travel using driving directions or walking directions.
        /// </summary>
        public GTravelModeEnum travelMode
        {
            get { return _travelMode; }
            set { _travelMode = value; }
        }
        private GTravelModeEnum _travelMode = GTravelModeEnum.G_TRAVEL_MODE_DRIVING;
        #endregion

        #region Consturctors
        public GDirection()
        { }

        /// <summary>
        /// Sets only clearMap; labels, ids and the other options keep their defaults.
        /// </summary>
        public GDirection(bool clearMap)
        {
            this.clearMap = clearMap;
        }

        /// <summary>
        /// Takes the ids of existing elements for the from and to inputs, the button and the panel,
        /// and turns autoGenerate off.
        /// </summary>
        public GDirection(string fromElementId, string toElementId, string buttonElementId, string divElementId)
        {
            autoGenerate = false;
            this.fromElementId = fromElementId;
            this.toElementId = toElementId;
            this.buttonElementId = buttonElementId;
            this.divElementId = divElementId;
        }

        /// <summary>
        /// Takes label texts instead of element ids and turns autoGenerate on; the ids keep their
        /// generated defaults.
        /// </summary>
        public GDirection(string fromText, string toText, string buttonText)
        {
            autoGenerate = true;
            this.fromText = fromText;
            this.toText = toText;
            this.buttonText = buttonText;
        }

        #endregion

        /// <summary>
        /// Returns the client runtime as one string. The constructor reads the input values when it
        /// runs, so later edits to the boxes need a new object, and clearMap is stored only when a
        /// map is passed. load clears overlays and empties the panel when clearMap is set, then
        /// sends 'from: X to: Y' with only the truthy options from getGDirectionProperties. The
        /// error handler alerts errorMessage for every status code except 500.
        /// Subgurim_GDirection_load turns any thrown exception into an alert.
        /// </summary>
        internal static string JS()
        {
            string js = @"
                function Subgurim_GDirection(_map, _divId, _fromId, _toId, _locale, _preserveViewport, _travelMode, _avoidHighways, _clearMap, _errorMessage)
                {
                    if (_divId)
                        this.divId = document.getElementById(_divId);

                    if (_map)
                    {
                         this.map = _map;
                        if (_clearMap)
                        {
                            this.clearMap = _clearMap;
                        }
                    }

                    if (_errorMessage)
                        this.errorMessage = _errorMessage;

                    if (_fromId)
                        this.from = document.getElementById(_fromId).value;

                    if (_toId)
                        this.to = document.getElementById(_toId).value;

                    this.locale = _locale;     
                    this.preserveViewport = _preserveViewport;     
                    this.travelMode = _travelMode;     
                    this.avoidHighways = _avoidHighways;     
                }

                Subgurim_GDirection.prototype.getGDirectionProperties = function()
                {
                    var json = { };

                    if (this.locale) json.locale=this.locale;
                    if (this.preserveViewport) json.preserveViewport=this.preserveViewport;
                    if (this.travelMode) json.travelMode=this.travelMode;
                    if (this.avoidHighways) json.avoidHighways=this.avoidHighways;

                    return json;
                };              

                Subgurim_GDirection.prototype.load = function()
                {  

                    if (this.clearMap)
                    {
                        this.map.clearOverlays();
                        if (this.divId) 
                        {
                            this.divId.innerHTML = '';
                        }
                    }
                    var directions = new GDirections(this.map, this.divId);
                    var gDir = this;
                    GEvent.addListener(directions, 'error', function() {gDir.error(directions);});             
                    directions.load('from: ' + this.from + ' to: ' + this.to, this.getGDirectionProperties());
                };

                Subgurim_GDirection.prototype.error = function(directions)
                {      
                    if (directions.getStatus().code != 500)
                    {
                        alert(this.errorMessage);
                    }
                };

                function Subgurim_GDirection_load(_map, _divId, _fromId, _toId, _locale, _preserveViewport, _travelMode, _avoidHighways, _clearMap, _errorMessage)
                { 
                    try
                    {
                        var gDir = new Subgurim_GDirection(_map, _divId, _fromId, _toId, _locale, _preserveViewport, _travelMode, _avoidHighways, _clearMap, _errorMessage);
                        gDir.load();
                    }
                    catch (e) { alert('GDirections Error: ' + e); }
                }


                ";

            return js;
        }

    }
}

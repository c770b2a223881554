/*
 * Base for the ASP.NET map controls: it resolves the API key, a per-map id and display settings,
 * and writes the credit text around the rendered map. Most properties persist in ViewState under
 * keys ending in GMap_Id, so several maps on one page keep separate values, and the id must be
 * settled before they are read or written. GMap_Id comes from KeyStart, which uses the request's
 * item collection to give the first map its ID and later maps their ClientID. Derived controls
 * call EnsureGoogleKey, the credit writers and the partial-rendering check while rendering.
 */
using System;
using System.Text;
using Subgurim.Controls.GoogleMaps;

namespace Subgurim.Controles{
    using System.ComponentModel;
    using System.Configuration;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using GMaps.Classes.Helpers;

    public abstract class BaseGMap : DataBoundControl, INamingContainer{
        protected const string managerKey = "googlemaps.subgurim.net";

        internal string GoogleKey{
            get {
                // Resolves the key once and caches it in ViewState, trying the app setting, then
                // the same setting through WebConfigGoogleKey, then the Key property. When all are
                // empty it returns string.Empty without caching, so the next read searches again.
                if(ViewState["GoogleKey_" + GMap_Id] == null){
                    string gk = ConfigurationManager.AppSettings.Get(managerKey);
                    if (string.IsNullOrEmpty(gk)){
                        gk = WebConfigGoogleKey;
                        if (string.IsNullOrEmpty(gk)){
                            if (string.IsNullOrEmpty(Key)){
                                return string.Empty;
                            }

                            gk = Key;
                        }
                    }
                    GoogleKey = gk;
                }

                return (string) ViewState["GoogleKey_" + GMap_Id];
            }
            set { ViewState["GoogleKey_" + GMap_Id] = value; }
        }

        protected string _GMap_Id = string.Empty;
        [Description("GMap Id used in javascript render. You can take it to make your own js functions")]
        [Browsable(false)]
        [Category("GoogleMaps.Subgurim.NET")]
        public string GMap_Id{
            get {
                // Built lazily from KeyStart and cached in the field, e.g. a first map with ID
                // "map1" gets "subgurim_map1".
                if (string.IsNullOrEmpty(_GMap_Id)){
                    _GMap_Id = "subgurim_" + KeyStart;
                }

                return _GMap_Id;
            }
            protected set{
                _GMap_Id = value;
                // Strips the prefix again so KeyStart stays in step with the new id; ViewState
                // values written under the old id are not found under the new one.
                KeyStart = _GMap_Id.Replace("subgurim_", "");
            }
        }

        protected string _KeyStart = string.Empty;
        protected string KeyStart{
            get {
                // Without a context there is no request-wide marker to read, so ClientID is
                // returned and nothing is cached.
                if (PageContext.Context == null){
                    return ClientID;
                }

                // The marker is only tested for null, so storing false makes every later map on
                // the same request take its ClientID; each instance keeps its choice in the field.
                if (string.IsNullOrEmpty(_KeyStart)){
                    //if it's the first that gets here, it gets "ID" as the start of its key but ClientID for the rest
                    _KeyStart = PageContext.Context.Items["IsThisTheFirstGMapLoadedKey"] == null ? ID : ClientID;
                    //we indicated that later maps won't be the first ones loaded
                    PageContext.Context.Items["IsThisTheFirstGMapLoadedKey"] = false;
                }

                return _KeyStart;
            }
            set { _KeyStart = value; }
        }

        public string getGMapLoadFunctionName(){
            return getGMapLoadFunctionName(GMap_Id);
        }

        /// <summary>
        /// Static form for code that only has the id; it returns the call expression, e.g.
        /// "load_subgurim_map1()".
        /// </summary>
        public static string getGMapLoadFunctionName(string GMap_Id){
            return string.Format("load_{0}()", GMap_Id);
        }

        [Browsable(false)]
        public static string WebConfigGoogleKey{
            get { return ConfigurationManager.AppSettings.Get(managerKey); }
        }

        [Description("You can take the google Key at: http://www.google.com/apis/maps/")]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue("")]
        [Bindable(true)]
        public string Key{
            get {
                if (ViewState["Key_" + GMap_Id] != null){
                    return ViewState["Key_" + GMap_Id].ToString();
                }

                return string.Empty;
            }
            set { ViewState["Key_" + GMap_Id] = value; }
        }

        protected string _commercialKey = string.Empty;
        [Description(
             "GoogleMaps.Subgurim.NET Comercial Key. Buy it at: http://googlemaps.subgurim.example, it's really cheap ;)"),
        Bindable(true)]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue("")]
        public string CommercialKey{
            get {
                // Lookup order is the ViewState value, then the fixed commercial app setting, then
                // an app setting named by the assigned value, then the assigned value itself; the
                // result is cached in ViewState, even when empty.
                if (ViewState["ComercialKey_" + GMap_Id] != null){
                    return ViewState["ComercialKey_" + GMap_Id].ToString();
                }

                var comercialKey = ConfigurationManager.AppSettings.Get("googlemaps.subgurim.net_Commercial");
                if (string.IsNullOrEmpty(comercialKey)){
                    comercialKey = ConfigurationManager.AppSettings.Get(_commercialKey);
                    if (string.IsNullOrEmpty(comercialKey)){
                        comercialKey = _commercialKey;
                    }
                }
                ViewState["ComercialKey_" + GMap_Id] = comercialKey;

                return ViewState["ComercialKey_" + GMap_Id].ToString();
            }
            set { _commercialKey = value; }
        }

        protected bool _isProfessional;

        protected bool isProfessional {
            get {
                // Only a true result is cached; a false result is recomputed from CommercialKey on
                // every read.
                if (_isProfessional){
                    return true;
                }

                isProfessional = Commercial.profesional(CommercialKey);

                return _isProfessional;
            }
            set { _isProfessional = value; }
        }

        [Description("Choose the language on which the control should run."),
        Bindable(true)]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue("")]
        public string Language{
            get {
                if (ViewState["Language_" + GMap_Id] != null){
                    return ViewState["Language_" + GMap_Id].ToString();
                }

                return string.Empty;
            }
            set { ViewState["Language_" + GMap_Id] = value; }
        }

        [Description("Choose the version on which the control should run. By default it meets the official GoogleMaps last version"),
        Bindable(true)]
        [Category("GoogleMaps.Subgurim.NET")]
        [DefaultValue("2.x")]
        public string Version{
            get {
                if (ViewState["Version_" + GMap_Id] != null){
                    return ViewState["Version_" + GMap_Id].ToString();
                }

                return "2";
            }
            set { ViewState["Version_" + GMap_Id] = value; }
        }

        [Browsable(true)]
        [Description("The map width")]
        [Category("GoogleMaps.Subgurim.NET")]
        [TypeConverter(typeof (UnitConverter))]
        [DefaultValue(typeof (Unit), "500px")]
        public override Unit Width{
            // Defaults to 500px, and Height to 300px, stored per map id.
            get { return (Unit) (ViewState["GoogleMapsWidth_" + GMap_Id] ?? Unit.Pixel(500)); }
            set { ViewState["GoogleMapsWidth_" + GMap_Id] = value; }
        }

        [Description("The map height")]
        [Category("GoogleMaps.Subgurim.NET")]
        [TypeConverter(typeof (UnitConverter))]
        [DefaultValue(typeof (Unit), "300px")]
        [Browsable(true)]
        public override Unit Height{
            get { return (Unit) (ViewState["GoogleMapsHeight_" + GMap_Id] ?? Unit.Pixel(300)); }
            set { ViewState["GoogleMapsHeight_" + GMap_Id] = value; }
        }

        protected void EnsureGoogleKey(){
            // Throws a plain Exception when none of GoogleKey's sources yields a key.
            if (string.IsNullOrEmpty(GoogleKey)){
                throw (new Exception("You need to set the GoogleMaps API Key on http://www.google.com/apis/maps/"));
            }
        }

        /// <summary>
        /// Fallback markup: a script asking the user whether to go and get a key, followed by a
        /// plain text notice.
        /// </summary>
        protected static string GetAPI(){
            return @"

                <script type=""text/javascript"">

                if (confirm('You need the GMaps API Key, do you want to get it now?'))
                {
                    location.href='http://www.google.com/apis/maps/';
                }
                </script>

                GoogleMaps by <a href=""http://googlemaps.subgurim.example"">GoogleMaps.Subgurim.NET</a>
                You need a GKey: http://www.google.com/apis/maps/signup.html
            ";
        }

        protected void NonProfessionalDivMessage(StringBuilder sb){
            // Licensed maps get no credit line; others get one whose link host is prefixed by a
            // supported language code.
            if (isProfessional){
                return;
            }

            var sPrefix = string.Empty;

            // Codes are matched exactly, so "de" gives the prefix "de." while "DE", "es" or an
            // empty Language leave the bare host.
            switch (Language){
                case "en":
                    sPrefix = "en";
                    break;

                case "de":
                    sPrefix = "de";
                    break;

                case "fr":
                    sPrefix = "fr";
                    break;

                case "nl":
                    sPrefix = "nl";
                    break;

                case "sv":
                    sPrefix = "sv";
                    break;

                case "it":
                    sPrefix = "it";
                    break;

                case "pl":
                    sPrefix = "pl";
                    break;

                case "pt-br":
                    sPrefix = "pt-br";
                    break;
            }
            if (!string.IsNullOrEmpty(sPrefix)){
                sPrefix += ".";
            }

            sb.AppendFormat(
                "Powered By Subgurim (http://googlemaps.subgurim.example). <a href=\"http://{0}googlemaps.subgurim.example\" title=\"GoogleMaps ASP.NET\"><strong>Google Maps</strong></a> ASP.NET",
                sPrefix);
            // In the designer the credit is followed by the same two-language request that
            // CreateDesignView shows.
            if (DesignMode){
                sb.Append("<br />Remember that purchasing the licences will help the Google Maps for ASP.NET project.");
                sb.Append("<br />Recuerda que comprando las licencias ayudarás al proyecto de Google Maps para ASP.NET.");
            }
        }

        protected void NonProfesionalHiddenHtmlSufix(HtmlTextWriter output){
            // Prefix and suffix are both skipped for licensed maps; they write the same two lines
            // in opposite order, each with a blank line outside the comment.
            if (isProfessional){
                return;
            }

            output.WriteLine("<!--");
            output.WriteLine("////////******* http://googlemaps.subgurim.example ********///////");
            output.WriteLine("////////******* GOOGLE MAP CONTROL FOR ASP.NET BY SUBGURIM ********///////");
            output.WriteLine("-->");
            output.WriteLine();
        }

        protected void NonProfesionalHiddenHtmlPrefix(HtmlTextWriter output){
            if (isProfessional){
                return;
            }

            output.WriteLine();
            output.WriteLine("<!--");
            output.WriteLine("////////******* GOOGLE MAP CONTROL FOR ASP.NET BY SUBGURIM ********///////");
            output.WriteLine("////////******* http://googlemaps.subgurim.example ********///////");
            output.WriteLine("-->");
        }

        protected bool IsInPartialRenderingAndItsNotMyUpdatePanel(){
            // True only on a postback that AjaxEmulator reports as asynchronous and where it
            // reports this control as outside the partial rendering.
            return Page.IsPostBack && AjaxEmulator.IsInAsyncPostBack(Page) &&
                   !AjaxEmulator.IsControlInPartialRendering(this);
        }

        protected static string CreateDesignView(){
            // A fixed 500 by 300 pixel grey box matching the default Width and Height; being
            // static, it ignores any instance settings.
            var sb = new StringBuilder();
            sb.Append("<br />Remember that purchasing the licences will help the Google Maps for ASP.NET project.");
            sb.Append("<br />Recuerda que comprando las licencias ayudarás al proyecto de Google Maps para ASP.NET.");
            return
                string.Format(
                    "<div style=\"width:500px;height:300px;font-size: 12px; font-family: Arial; background-color: #dcdcdc;\">{0}</div>",
                    sb);
        }
    }
}

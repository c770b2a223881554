/*
 * Renders a street view panorama control: at pre-render it registers the maps script include, and
 * at render it writes nested divs and registers startup script that creates the client
 * GStreetviewPanorama in the middle div, positions it from StreetviewPanoramaOptions and attaches
 * every stored listener. Options and listeners live in ViewState, so they persist across
 * postbacks. On the first request the load function is hooked to the window load event; on a
 * postback it is run from a 200 ms timer instead.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// GStreetviewPanorama displays a GMap in a div of CSS style width and height with aGStreetviewListener
    /// </summary>
    [ToolboxData("<{0}:GStreetviewPanorama runat=server></{0}:GStreetviewPanorama>")]
    public class GStreetviewPanorama : BaseGMap
    {
        protected const string StreetviewListenersViewstateKey = "StreetviewListenersViewstateKey";
        protected const string StreetviewPanoramaOptionsViewstateKey = "StreetviewPanoramaOptionsViewstateKey";

        public GStreetviewPanoramaOptions StreetviewPanoramaOptions
        {
            // The fallback object is not stored, so changes made to it are lost; options reach
            // ViewState only when assigned through the setter.
            get { return ViewState[StreetviewPanoramaOptionsViewstateKey] != null ? (GStreetviewPanoramaOptions)ViewState[StreetviewPanoramaOptionsViewstateKey] : new GStreetviewPanoramaOptions(); }
            set { ViewState[StreetviewPanoramaOptionsViewstateKey] = value; }
        }

        protected List<GStreetviewListener> StreetviewListeners
        {
            // As with the options, the empty fallback list is not stored, which is why AddListener
            // assigns a list before adding to it.
            get { return ViewState[StreetviewListenersViewstateKey] != null ? (List<GStreetviewListener>)ViewState[StreetviewListenersViewstateKey] : new List<GStreetviewListener>(); }
            set { ViewState[StreetviewListenersViewstateKey] = value; }
        }

        /// <summary>
        /// Initial constructor. 
        /// </summary>
        public GStreetviewPanorama() { }

        public GStreetviewPanorama(GStreetviewPanoramaOptions streetviewPanoramaOptions)
            : this()
        {
            this.StreetviewPanoramaOptions = streetviewPanoramaOptions;
        }

        protected override void OnPreRender(EventArgs e)
        {
            GMapHelper.RegisterClientScriptGMapsInclude(Page, GoogleKey, Version, Language);
            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter output)
        {
            if (DesignMode)
            {
                output.WriteLine(CreateDesignView());
                return;
            }

            // During a partial update for a different update panel, nothing is written or
            // registered for this control.
            if (!IsInPartialRenderingAndItsNotMyUpdatePanel())
            {
                NonProfesionalHiddenHtmlPrefix(output);
                output.WriteLine(BuildManager());
                NonProfesionalHiddenHtmlSufix(output);
            }
        }

        /// <summary>
        /// EnsureGoogleKey runs before either script is registered, and the div markup returned
        /// here is what Render writes between the prefix and suffix.
        /// </summary>
        private string BuildManager()
        {
            EnsureGoogleKey();
            CreateCommonJavascript();
            CreateControlJavascript();
            return CreateDiv();
        }

        private void CreateCommonJavascript()
        {
            Subgurim.Controls.GoogleMaps.ClientScriptProxy cs = Subgurim.Controls.GoogleMaps.ClientScriptProxy.Current;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(@"                
                    function addEvent(el, ev, fn) 
                    {
                        if (el.addEventListener) 
                            el.addEventListener(ev, fn, false);
                        else if (el.attachEvent) 
                            el.attachEvent('on' + ev, fn);
                        else 
                            el['on' + ev] = fn;
                    } 
                    addEvent(window,'unload',GUnload,false);
                ");
            // This fixed key is shared by every panorama on the page, while each control's own
            // script is keyed by GMap_Id; the load hook in JavascriptInitialization relies on the
            // addEvent helper defined here.
            cs.RegisterStartupScript(Page, Page.GetType(), "GStreetview_CreateCommonJavascript", GMapHelper.Minimize(sb.ToString(), true), true);
        }

        private void CreateControlJavascript()
        {
            string core = BuildJavascriptCore();
            string load;
            if (Page.IsPostBack)
            {
                load = string.Format("setTimeout('{0}', 200);", this.getGMapLoadFunctionName());
            }
            else
            {
                load = GMapHelper.Minimize(JavascriptInitialization(), true);
            }

            Subgurim.Controls.GoogleMaps.ClientScriptProxy cs = Subgurim.Controls.GoogleMaps.ClientScriptProxy.Current;
            cs.RegisterStartupScript(Page, Page.GetType(), this.GMap_Id, core + load, true);
        }

        private string JavascriptInitialization()
        {
            return string.Format(@"
                addEvent(window,'load',load_{0}, false);
                    ", this.GMap_Id);

        }

        private string CreateDiv()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("<div id=\"{0}\" style=\"width:{1}; height:{2};\">", this.KeyStart, this.Width, this.Height);
            // The middle div carries GMap_Id, the id the client load function looks up with
            // getElementById; the inner grey div fills the same box.
            sb.AppendFormat("<div id=\"{0}\" style=\"width:{1}; height:{2};\">", this.GMap_Id, this.Width, this.Height);
            sb.AppendFormat("<div style=\"font-size: 12px; font-family: Arial; background-color: #dcdcdc;width:{0}; height:{1};\">", this.Width, this.Height);
            sb.Append("</div>");
            sb.Append("</div>");
            sb.Append("</div>");

            return sb.ToString();
        }

        private string BuildJavascriptCore()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("var {0};", this.GMap_Id);
            sb.AppendFormat("function {0}", this.getGMapLoadFunctionName());
            sb.Append("{if (GBrowserIsCompatible()){");
            // If the element is missing, the function returns early and the global variable stays
            // undefined.
            sb.AppendFormat("var mapDOM = document.getElementById('{0}'); if (!mapDOM) return;", this.GMap_Id);

            sb.AppendFormat("{0} = new GStreetviewPanorama(mapDOM);", this.GMap_Id);
            sb.Append(this.BuildJavascript());
            sb.Append("}}");
            return sb.ToString();
        }

        /// <summary>
        /// setLocationAndPOV is followed directly by the options' text, so that text must include
        /// the call's parentheses; each listener is appended through its own string form.
        /// </summary>
        private string BuildJavascript()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            //Mandatory
            sb.AppendFormat("{0}.setLocationAndPOV{1};", this.GMap_Id, StreetviewPanoramaOptions);

            foreach (GStreetviewListener se in StreetviewListeners)
            {
                sb.Append(se);
            }

            return sb.ToString();
        }

        public void Add(GStreetviewListener listener)
        {
            this.AddListener(listener);
        }

        public void AddListener(GStreetviewListener listener)
        {
            // A count of zero means the getter may have returned an unstored list, so a fresh list
            // is stored first and the next read returns that stored instance.
            if (StreetviewListeners.Count == 0)
            {
                StreetviewListeners = new List<GStreetviewListener>();
            }
            StreetviewListeners.Add(listener);
        }

        public void reset()
        {
            resetListeners();
        }

        protected void reset(string myKey)
        {
            ViewState.Remove(myKey);
        }

        public void resetListeners()
        {
            // The empty list just assigned is then removed from ViewState, leaving the key absent
            // so the getter returns a new empty list.
            StreetviewListeners = new List<GStreetviewListener>();
            reset(StreetviewListenersViewstateKey);
        }
    }
}

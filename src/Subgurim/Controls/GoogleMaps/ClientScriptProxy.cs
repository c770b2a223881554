/*
 * Registers the map's scripts through the page's MS AJAX ScriptManager when the page has one, so
 * that they come back in UpdatePanel updates, and through Page.ClientScript otherwise.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Subgurim.Controls.GoogleMaps
{
    public class ClientScriptProxy
    {
        /// <summary>
        /// A single shared instance serves all callers: each call takes the page it works on from
        /// its arguments or from HttpContext, so nothing is kept between calls.
        /// </summary>
        private static readonly ClientScriptProxy current = new ClientScriptProxy();

        public static ClientScriptProxy Current
        {
            get { return current; }
        }

        /// <summary>
        /// True when the page being served has a ScriptManager.
        /// </summary>
        public bool IsMsAjax
        {
            get
            {
                // HttpContext.Current is null outside a request, and the handler is not a Page
                // when a non-page handler serves the request; both cases give false.
                Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
                return page != null && ScriptManager.GetCurrent(page) != null;
            }
        }

        public void RegisterStartupScript(Control control, Type type, string key, string script, bool addScriptTags)
        {
            // With no ScriptManager on the control's page, plain ClientScript registration is
            // used. Otherwise the Page overload handles the page itself, and the Control overload
            // has ScriptManager send the script on an asynchronous postback only when that control
            // lies in an UpdatePanel being updated.
            if (ScriptManager.GetCurrent(control.Page) == null)
                control.Page.ClientScript.RegisterStartupScript(type, key, script, addScriptTags);
            else if (control is Page)
                ScriptManager.RegisterStartupScript((Page)control, type, key, script, addScriptTags);
            else
                ScriptManager.RegisterStartupScript(control, type, key, script, addScriptTags);
        }

        public bool IsStartupScriptRegistered(Control control, Type type, string key)
        {
            return control.Page.ClientScript.IsStartupScriptRegistered(type, key);
        }

        public void RegisterClientScriptInclude(Control control, Type type, string key, string url)
        {
            // Uses the same three-way choice as RegisterStartupScript, here for script file
            // includes.
            if (ScriptManager.GetCurrent(control.Page) == null)
                control.Page.ClientScript.RegisterClientScriptInclude(type, key, url);
            else if (control is Page)
                ScriptManager.RegisterClientScriptInclude((Page)control, type, key, url);
            else
                ScriptManager.RegisterClientScriptInclude(control, type, key, url);
        }
    }
}

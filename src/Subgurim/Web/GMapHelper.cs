/*
 * Static helpers shared by the map controls: a static counter for unique ids, JavaScript escaping
 * and whitespace minimizing, hex colour parsing, script registration on the current page, and the
 * address of the maps API script. Other classes call GUniqueID from field initializers and lazy ID
 * getters, so every read advances the same counter.
 */
using System;
using System.Text;
using System.IO;

using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;

using Subgurim.Controles;
using Subgurim.Controls.GoogleMaps;
using GMaps.Classes.Helpers;

namespace Subgurim.Web
{
    public class GMapHelper
    {
        /// <summary>
        /// Fixed en-US culture created with useUserOverride false, so its number and date formats
        /// do not pick up machine-level customizations.
        /// </summary>
        internal static readonly CultureInfo UsCulture = new CultureInfo("en-US", false);

        static int _counter = 0;
        /// <summary>
        /// Post-increment returns the current value and then adds one, so successive reads give 0,
        /// 1, 2 and so on.
        /// </summary>
        static int Counter
        {
            get
            {
                return _counter++;
            }
        }

        /// <summary>
        /// Produces ids like subgurim_0_; each read consumes one counter value.
        /// </summary>
        internal static string GUniqueID
        {
            get
            {
                return string.Format("subgurim_{0}_", Counter);
            }
        }

        /// <summary>
        /// Returns 36 characters: the 10 digits 0 to 9 (codes 48 to 57) followed by the 26
        /// uppercase letters A to Z (codes 65 to 90).
        /// </summary>
        internal static char[] Alphanumeric()
        {
            int counterLow = 48;
            int counterHighNumbers = 57;

            int counterHighLetters = 90;
            int counterLowLetters = 65;

            int lenNumbers = counterHighNumbers - counterLow + 1;
            int lenLetters = counterHighLetters - counterLowLetters + 1;

            int availableCharsLen = lenNumbers + lenLetters;
            char[] availableChars = new char[availableCharsLen];

            int count = 0;

            for (int i = 0; i < lenNumbers; i++)
            {
                availableChars[count++] = Convert.ToChar(i + counterLow);
            }

            for (int i = 0; i < lenLetters; i++)
            {
                availableChars[count++] = Convert.ToChar(i + counterLowLetters);
            }

            return availableChars;
        }


        /// <summary>
        /// Escapes single quotes before minimizing, so the result can sit inside a single-quoted
        /// JavaScript literal.
        /// </summary>
        internal static string PrepareJavascript(string inJS, bool ultraMinimize)
        {
            string sJScript = inJS;

            sJScript = sJScript.Replace("'", "\\'");
            sJScript = Minimize(sJScript, ultraMinimize);

            return sJScript;
        }

        /// <summary>
        /// Collapses every whitespace run to one space. With ultraMinimize it also removes one
        /// optional whitespace character on each side of the listed punctuation, so 'a = b ;'
        /// becomes 'a=b;'.
        /// </summary>
        internal static string Minimize(string inJS, bool ultraMinimize)
        {
            string sJScript = inJS.Trim();

            sJScript = Regex.Replace(sJScript, @"\s+", " ");
            sJScript = Regex.Replace(sJScript, "[\\r\\n\\t]", " ");

            if (ultraMinimize)
            {
                sJScript = Regex.Replace(sJScript, @"\s?([{};()=+!',.])\s?", "$1");
            }

            return sJScript;
        }

        /// <summary>
        /// Expects six hex digits, with or without '#', in either case. Anything else, such as
        /// '#abc', becomes magenta: Color.Magenta's ARGB in hex is FFFF00FF, and Substring(2) drops
        /// the alpha to give #FF00FF. Valid input like '00ff00' returns #00FF00.
        /// </summary>
        internal static string SetColor(string value)
        {
            string hexValue = value.ToUpper().Replace("#", "");

            bool invalidColor = hexValue.Length != 6 || Regex.IsMatch(hexValue, "[^A-F0-9]");

            if (invalidColor)
            {
                hexValue = Convert.ToString(Color.Magenta.ToArgb(), 16).ToUpper().Substring(2);
            }
            return "#" + hexValue;
        }

        /// <summary>
        /// Same validation as SetColor, but invalid input yields Color.Empty. For example,
        /// '#1A2B3C' gives red 26, green 43 and blue 60.
        /// </summary>
        internal static Color GetColorFromString(string sColor)
        {
            sColor = sColor.ToUpper().Replace("#", "");

            bool invalidColor = sColor.Length != 6 || Regex.IsMatch(sColor, "[^A-F0-9]");

            if (!invalidColor)
            {
                int r = int.Parse(sColor.Substring(0, 2), NumberStyles.HexNumber);
                int g = int.Parse(sColor.Substring(2, 2), NumberStyles.HexNumber);
                int b = int.Parse(sColor.Substring(4, 2), NumberStyles.HexNumber);
                return Color.FromArgb(r, g, b);
            }
            else
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// True only when a request is available and its host is exactly localhost, ignoring case.
        /// </summary>
        internal static bool IsInLocalHost()
        {
            return PageContext.Context != null &&
                PageContext.Request != null &&
                PageContext.Request.Url.Host.ToLower().Equals("localhost");
        }

        internal static void AddJavascriptFileResource(string key)
        {
            Page p = HttpContext.Current.Handler as Page;
            if (p == null)
            {
                return;
            }

            ClientScriptProxy csp = ClientScriptProxy.Current;
            Type type = p.GetType();

            // Keyed by page type and key, so repeated calls from several instances add the script
            // tag only once.
            if (!csp.IsStartupScriptRegistered(p, type, key))
            {
                csp.RegisterStartupScript(p, type, key,
                                          string.Format("<script src=\"{0}\" type=\"text/javascript\"></script>", p.ClientScript.GetWebResourceUrl(typeof (GMap), "GMaps.Classes.UtilityLibrary.JavascriptFiles." + key + ".js")),
                                          false);                               
            }
        }

        /// <summary>
        /// Uses one fixed key, so the API script is included once per page type.
        /// </summary>
        public static void RegisterClientScriptGMapsInclude(Page page, string GoogleKey, string Version, string Language)
        {
            ClientScriptProxy csp = ClientScriptProxy.Current;
            csp.RegisterClientScriptInclude(page, page.GetType(), "RegisterClientScriptGMapsIncludeKey1", GMapHelper.GetScriptSrc(GoogleKey, Version, Language));         
        }

        public static string GetScriptSrc(string key, string version, string language)
        {
            // A null version becomes 2, and &hl= is appended only for a non-empty language. Key K,
            // version null and language es give the query file=api&v=2&key=K&hl=es.
            return string.Format("http://maps.google.com/maps?file=api&v={1}&key={0}{2}", key, version ?? "2", (string.IsNullOrEmpty(language) ? string.Empty : "&hl=" + language));
        }

        /// <summary>
        /// Renders the provided control to a javascript string. Usefull when working with AJAX, to update the HTML of the GMaps that you want. 
        /// </summary>
        /// <param name="page">Page that the control belongs to</param>
        /// <param name="control">Control that you want to parse in javascript</param>
        /// <returns>Returns the parsed javascript string</returns>
        public static string RenderControlToJavascriptString(Page page, Control control)
        {
            StringBuilder sb = new StringBuilder();
            System.IO.StringWriter stringWriter = new System.IO.StringWriter(sb);

            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);

            // A control without an ID gets a generated one before rendering.
            if (string.IsNullOrEmpty(control.ID))
            {
                control.ID = GUniqueID;
            }
            control.Page = page;
            control.RenderControl(htmlWriter);

            // Quotes are escaped, but whitespace is only collapsed, not ultra-minimized.
            return GMapHelper.PrepareJavascript(sb.ToString(), false);
        }
    }
}

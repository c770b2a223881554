/*
 * Answers, for a page with an MS AJAX ScriptManager, whether the request is an asynchronous
 * postback and whether a control lies in an UpdatePanel that this postback renders.
 */
using System.Web.UI;

namespace Subgurim.Controls.GoogleMaps
{
    public static class AjaxEmulator
    {
        public static bool IsInAsyncPostBack(Page page)
        {
            ScriptManager scriptManager = ScriptManager.GetCurrent(page);
            return scriptManager != null && scriptManager.IsInAsyncPostBack;
        }

        public static bool IsControlInPartialRendering(Control control)
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                UpdatePanel panel = parent as UpdatePanel;
                if (panel != null && panel.IsInPartialRendering)
                    return true;
            }
            return false;
        }
    }
}

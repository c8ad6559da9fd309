// Stand-in for the maker's error display (JalveTix.EvolutionLibrary.Message): on a page the message
// shows in an alert when the page loads; in an HTTP handler (no page) it is written as the response.
using System;
using System.Web;
using System.Web.UI;

namespace JalveTix.EvolutionLibrary
{
    public static class Message
    {
        public static void ShowError(Exception ex)
        {
            ShowError(ex.Message);
        }

        public static void ShowError(string message)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                Traces.Error(message);
                return;
            }
            Page page = (context.CurrentHandler ?? context.Handler) as Page;
            if (page != null)
            {
                string script = "alert(" + HttpUtility.JavaScriptStringEncode(message, true) + ");";
                page.ClientScript.RegisterStartupScript(typeof(Message), "ShowError:" + message, script, true);
            }
            else
            {
                context.Response.ClearContent();
                context.Response.ContentType = "text/html";
                context.Response.Write(HttpUtility.HtmlEncode(message));
            }
        }
    }
}

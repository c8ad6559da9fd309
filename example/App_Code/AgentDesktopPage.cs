// The agent desktop that hosts the controls, as the example site plays it: every example page that
// shows the controls is one of its pages.
using System;
using System.IO;
using System.Web.UI;

public class AgentDesktopPage : Page
{
    /// <summary>
    /// The transaction that the desktop loads when the page is opened, and the contact it is about
    /// (its initial contact); a page names its own in its @Page directive.
    /// </summary>
    public long IdTransaccion { get; set; }

    public long IdContacto { get; set; }

    public AgentDesktopPage()
    {
        IdTransaccion = 1001;
        IdContacto = 1;
    }

    /// <summary>
    /// Opening the page (not its postbacks) loads its transaction into the store, as the desktop
    /// does for the contact being handled.
    /// </summary>
    protected override void OnPreInit(EventArgs e)
    {
        if (!IsPostBack)
            File.WriteAllText(Server.MapPath("~/App_Data/transaction.txt"),
                "IdTransaccion=" + IdTransaccion + "\nIdContacto=" + IdContacto + "\n");
        base.OnPreInit(e);
    }

    /// <summary>
    /// Mono's page writer indents the content of a textarea inside a div, and a browser keeps that
    /// indentation as text: the desktop's pages are written with no indentation.
    /// </summary>
    protected override HtmlTextWriter CreateHtmlTextWriter(TextWriter tw)
    {
        return new HtmlTextWriter(tw, string.Empty);
    }
}

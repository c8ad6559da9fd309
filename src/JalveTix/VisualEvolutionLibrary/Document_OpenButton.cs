/*
 * A button that opens a stored document instead of raising a normal click. A server click raises
 * PreClick and then redirects to the download handler for IdDocument. In browsers reported as IE
 * or InternetExplorer, it renders as a non-submitting button whose script navigates to the
 * handler, using the initial contact's document when IdDocument is not positive. Before rendering,
 * OnPreRender loads the target document and disables the button with a tooltip if loading fails or
 * the document is empty. OpenDocument_Sync writes the initial contact's document straight into the
 * response.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    [DefaultProperty(nameof(Button.Text)), ToolboxData("<{0}:Document_OpenButton runat=server Text = \"Open Document\" CssClass=\"btn document_OpenButton\"></{0}:Document_OpenButton>")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.Button))]
    [LocalizedDescription("ctlOpenDocumentButton")]
    [Designer(typeof(Document_OpenButtonDesigner))]
    [DefaultEvent("PreClick")]
    [DisplayName("Open Document (Button)")]
    public class Document_OpenButton : System.Web.UI.WebControls.Button
    {
        /// <summary>
        /// The key under which PreClick handlers are stored in the control's Events list.
        /// </summary>
        protected readonly Object _PreClick = new Object();

        [Category("Action")]
        [Description("Button_OnBeforeClick")]
        public event EventHandler PreClick
        {
            add
            {
                Events.AddHandler(_PreClick, value);
            }
            remove
            {
                Events.RemoveHandler(_PreClick, value);
            }
        }

        /// <summary>
        /// Hides the inherited Click: add and remove do nothing, so handlers must attach to
        /// PreClick, the only event OnClick raises.
        /// </summary>
        [Browsable(false)]
        public new event EventHandler Click {
            add { }
            remove { }
        }

        [Category("Evolution"), Browsable(true), DefaultValue(-1), DisplayName("IdDocument.")]
        public Int64 IdDocument
        {
            get
            {
                // Reads as -1 when never set; OnPreRender treats -1 as "use the initial contact's
                // document".
                return (Int64)(ViewState["IdDocument"] ?? -1L);
            }
            set
            {
                ViewState["IdDocument"] = value;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // PreClick handlers run before the redirect, because Redirect ends the response and
            // nothing after it runs.
            EventHandler eventHandler = (EventHandler)this.Events[_PreClick];
            if (eventHandler != null) eventHandler(this, e);

            OpenDocument_Async();
        }

        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
        {
            // Skipped when there is no HTTP context, so the plain base attributes are rendered.
            if (System.Web.HttpContext.Current != null)
            {
                if (System.Web.HttpContext.Current.Request.Browser.Browser == "IE" || System.Web.HttpContext.Current.Request.Browser.Browser == "InternetExplorer")
                {
                    // Type "button" keeps the browser from submitting the form, so no postback
                    // reaches OnClick; navigation comes from the onclick script instead.
                    writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Type, "button");
                    String baseUrl = System.Web.VirtualPathUtility.ToAbsolute("~/HttpHandler/DownloadHandler.ashx");
                    // A positive IdDocument wins; otherwise the initial contact's document ID is
                    // used, e.g. IdDocument -1 with contact document 42 gives IdDocument=42, and -1
                    // without one.
                    Int64 iIdDocument = IdDocument > 0 ? IdDocument : EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document?.IdDocument ?? -1;
                    // Builds the handler URL with the id and resource=inline. For example, id 42
                    // gives baseUrl?IdDocument=42&resource=inline.
                    writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Onclick, "javascript:window.location.href = '" + baseUrl + "?IdDocument=" + iIdDocument.ToString() + "&resource=inline';");
                }
            }
            base.AddAttributesToRender(writer);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Read before the try but dereferenced inside it, so a missing contact or document
            // raises an exception that disables the button.
            EvolutionLibrary.Models.Contacto cContacto = EvolutionLibrary.Gestion.Transaccion.ContactoInicial;
            try
            {
                EvolutionLibrary.Models.Document document;
                if (IdDocument == -1)
                {
                    document = cContacto.Document;
                    // The document is loaded with Load(false) for this check, whereas
                    // OpenDocument_Sync calls Load(true) before writing content.
                    document.Load(false);

                    // In the designer this emptiness check is skipped, so only a failing load
                    // disables the button there.
                    if (!DesignMode && (EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0 || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.ContentLen <= 0))
                    {
                        throw new Exception(I18n.Localizer.GetString("OpenDocument_NoExists"));
                    }
                }
                else
                {
                    // A specific id builds a document with a fixed page name, loads it and
                    // requires a positive id and a positive length.
                    document = new EvolutionLibrary.Models.Document(IdDocument, "DataSheet.aspx");
                    document.Load(false);

                    if (!DesignMode && (document.IdDocument <= 0 || document.ContentLen <= 0))
                    {
                        throw new Exception(I18n.Localizer.GetString("OpenDocument_NoExists"));
                    }
                }

                // Runs whichever branch was taken; the null-conditionals skip it when there is no
                // contact or document.
                EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document?.Load(false);

                this.Enabled = true;
            }
            catch (Exception)
            {
                // Any failure disables the button and puts the reason in its tooltip, instead of
                // letting the page fail.
                this.Enabled = false;
                this.ToolTip = I18n.Localizer.GetString("OpenDocument_NoExists");
            }
        }

        protected void OpenDocument_Sync()
        {
            EvolutionLibrary.Models.Document document = EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document;
            try
            {
                // A load error shows a message and returns before the response is touched.
                document?.Load(true);
            }
            catch (Exception ex)
            {
                EvolutionLibrary.Message.ShowError(I18n.Localizer.GetString("OpenDocument_Error") + ex.Message);
                return;
            }

            // A missing document, a non-positive id or a zero length shows an empty-document
            // message instead of sending an empty file.
            if (EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0 || EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.ContentLen <= 0)
            {
                EvolutionLibrary.Message.ShowError(I18n.Localizer.GetString("OpenDocument_DocumentEmpty"));
                return;
            }

            String strName;
            try
            {
                // The download is named from the FileName property. A blank or unreadable name
                // falls back to the id, so document 42 becomes "42".
                strName = !String.IsNullOrWhiteSpace(strName = document.Properties["FileName"]) ? strName : document.IdDocument.ToString();
            }
            catch
            {
                strName = document.IdDocument.ToString();
            }

            System.Web.HttpResponse response = System.Web.HttpContext.Current.Response;
            // Earlier headers and content are cleared so only the document bytes go out, with the
            // MIME type and length taken from the document.
            response.Clear();
            response.ClearHeaders();
            response.ClearContent();
            response.ContentType = document.MimeType;
            response.AppendHeader("content-disposition", "inline; filename=" + strName);
            response.AppendHeader("Content-Length", document.ContentLen.ToString());
            response.BinaryWrite(document.Content);
            response.Flush();
            // End stops the page so no page markup follows the file bytes.
            response.End();
        }

        protected void OpenDocument_Async()
        {
            // Uses IdDocument as it stands, so the default gives ?IdDocument=-1&resource=inline;
            // the redirect also ends the response.
            System.Web.HttpContext.Current.Response.Redirect("~/HttpHandler/DownloadHandler.ashx?IdDocument=" + IdDocument + "&resource=inline");
        }
    }
}

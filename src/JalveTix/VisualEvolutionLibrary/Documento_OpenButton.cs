/*
 * A web forms button that opens a stored document through DownloadHandler.ashx instead of raising
 * Click. The document number comes from the IdDocument view-state property, or, when that is
 * unset, from the initial contact of the current transaction. OnPreRender loads the document and
 * disables the button with a tooltip when loading fails. A server click raises PreClick and then
 * redirects to the handler, while Internet Explorer gets a client-side onclick that goes there
 * directly. OpenDocument_Sync instead writes the document bytes straight into the response as an
 * attachment.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

using JalveTix.EvolutionLibrary.Models;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// These attributes make PreClick the default event in the designer and attach
    /// Documento_OpenButtonDesigner, which supplies the smart-tag actions.
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    [DefaultEvent("PreClick")]
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:Documento_OpenButton runat=server Text = \"Abrir documento\"></{0}:Documento_OpenButton>")]
    [Designer(typeof(Documento_OpenButtonDesigner))]
    [DisplayName("Abrir Documento (Button)")]
    public class Documento_OpenButton : System.Web.UI.WebControls.Button
    {
        /// <summary>
        /// Key under which PreClick handlers are stored in the control's Events list; each instance
        /// has its own key object.
        /// </summary>
        protected readonly object _PreClick = new object();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Documento_OpenButton() { }

        /// <summary>
        /// Kept in ViewState so the number survives postbacks; -1 means unset and makes OnPreRender
        /// use the initial contact's document.
        /// </summary>
        [DisplayName("IdDocument.")]
        [Category("Evolution")]
        [DefaultValue(-1)]
        [Browsable(true)]
        public long IdDocument
        {
            get
            {
                object _idDocument = ViewState["IdDocument"];
                // A missing entry yields -1; the cast expects the boxed value to be a long, as the
                // setter stores it.
                return _idDocument == null ? -1 : (long)_idDocument;
            }
            set
            {
                ViewState["IdDocument"] = value;
            }
        }

        /// <summary>
        /// Evento Clik, Oculto
        /// </summary>
        [Browsable(false)]
        public new event EventHandler Click
        {
            // Handlers added to Click are dropped, so page code cannot subscribe to the base click
            // and PreClick is the only event raised.
            add { }
            remove { }
        }

        /// <summary>
        /// Evento antes del Clik; Despues de aceptar o no en el cuadro de dialogo Evolution
        /// </summary>
        [Description("Button_OnBeforeClick")]
        [Category("Action")]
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

        protected override void OnClick(EventArgs e)
        {
            // PreClick handlers run before the redirect, because Response.Redirect ends the
            // request; base.OnClick is not called.
            EventHandler click = Events[_PreClick] as EventHandler;
            if (click != null) click(this, e);

            OpenDocument_Async();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // si estoy ejecutandome en entorno, si no no hay ningun request activo.
            if (HttpContext.Current != null)
            {
                //si el browser es internet explorer ponemos normal (samenwindow) , los demas en ventana nueva.
                if (HttpContext.Current.Request.Browser.Browser == "InternetExplorer" || HttpContext.Current.Request.Browser.Browser == "IE")
                {
                    // sobreescribimos el atributo type , al tipo submit para que ASP/JS no detengan el submit del formulrio.

                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");

                    // procesamos el manejador que quieran usar los desarrolladores ,
                    // si venia algo antes lo pisamos con eso.
                    string handlerUrl = VirtualPathUtility.ToAbsolute("~/DownloadHandler.ashx");
                    // Any number of 0 or less falls back to the initial contact's document, so -1
                    // reaches the URL here only when there is none.
                    long iddoc = IdDocument > 0 ? IdDocument : JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document?.IdDocument ?? -1;
                    // Example: IdDocument 0 and a contact document numbered 42 give
                    // window.location ='/app/DownloadHandler.ashx?IdDocument=42&resource=inline';
                    // the path prefix comes from ToAbsolute resolving the application root.
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "window.location ='" + handlerUrl + "?IdDocument=" + iddoc.ToString() + "&resource=inline';");
                }
            }
            // Other browsers get only the base attributes, so their clicks post back to the server
            // and go through OnClick.
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Any exception in the try, including a null initial contact when IdDocument is -1, leaves
        /// the button disabled with the documentNotLoaded text as its tooltip.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            Document _document;
            Contacto _contacto = JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial;

            try
            {
                if (IdDocument == -1)
                {
                    _document = _contacto.Document;
                    _document.Load(false);

                    // In design mode this emptiness check is skipped, so only a throw from Load
                    // itself disables the button there.
                    if (!DesignMode &&
                        ((JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null || JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null || JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0 || JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.ContentLen <= 0)))
                        throw new Exception(Properties.Resources.documentNotLoaded);
                }
                else
                {
                    // An explicit number loads that document on its own, and the checks below use
                    // this object rather than the contact's document.
                    _document = new Document(IdDocument);

                    _document.Load(false);

                    // Fails when the number or the content length is 0 or less, as in the other
                    // branch.
                    if (!DesignMode && (_document.IdDocument <= 0 || _document.ContentLen <= 0))
                        throw new Exception(Properties.Resources.documentNotLoaded);
                }

                // Loads the initial contact's document again in both branches, when there is one.
                JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document?.Load(false);
                // Enabled is set on every render, so a button disabled on one request is enabled
                // again once loading succeeds.
                Enabled = true;
            }
            catch (Exception)
            {
                Enabled = false;
                ToolTip = Properties.Resources.documentNotLoaded;
            }
        }

        /// <summary>
        /// Sends the initial contact's document in this response as a download and reports failures
        /// through Message.ShowError instead of throwing; IdDocument plays no part here.
        /// </summary>
        protected void OpenDocument_Sync()
        {
            string documentName;
            Document _document = JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document;

            try
            {
                _document?.Load(true);
            }
            catch (Exception _load_e)
            {
                Message.ShowError("Error al cargar el documento:\n" + _load_e.Message);
                return;
            }

             // Checked after loading, so an unnumbered or empty document is reported rather than
             // sent as a zero-length file.
             if (
                JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null ||
                JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null || 
                JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0 ||
                JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.ContentLen <= 0)
             {
                Message.ShowError("El Documento solicitado para mostrar es vacio, no existe o no se pudo recuperar...");
                return;
             }

            try
            {
                // A blank filename, or a lookup that throws, falls back to the document number;
                // for example, document 42 is sent with the name 42.
                documentName = (_document.Properties["filename"]);

                if (string.IsNullOrWhiteSpace(documentName))
                    documentName = _document.IdDocument.ToString();

            }
            catch { documentName = _document.IdDocument.ToString(); }

            HttpResponse Response = HttpContext.Current.Response;

            // The response is cleared first so only the document bytes and these headers reach the
            // client.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = _document.MimeType;
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + documentName);
            Response.AppendHeader("Content-Length", _document.ContentLen.ToString());
            Response.BinaryWrite(_document.Content);
            Response.Flush();
            // Response.End stops the rest of the page from running after the file is written.
            Response.End();
        }

        /// <summary>
        /// Redirects relative to the current page's folder and sends IdDocument as stored, so an
        /// unset value goes as -1 rather than the contact's number used in AddAttributesToRender.
        /// </summary>
        protected void OpenDocument_Async()
        {
            HttpResponse Response = HttpContext.Current.Response;
            Response.Redirect("DownloadHandler.ashx?IdDocument=" + IdDocument + "&resource=inline");
        }
    }
}

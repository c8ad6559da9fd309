/*
 * Provides an ASP.NET server control for writing and sending an email. The user fills From, To,
 * CC, Bcc and Subject, can pick templates and attachments, and writes the body in a rich-text or
 * plain editor. The MailMessage being built is kept in the session under "mailMessage", so
 * attachments added on one postback are still there on later ones. A first, non-postback request
 * disposes that message and starts over. CreateChildControls builds the header fields, attachment
 * area, template list, body editor and buttons. OnPreRender applies styles, registers scripts and
 * hides list entries for attachments the body shows inline. Send checks the headers, builds the
 * recipients and the HTML or plain body, sends over SMTP with MailKit, can store a copy as a
 * document tied to the current transaction, and then clears the session message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using ZALTEVAN.Comun;
using ZALTEVAN.Comun.DataBase.EvolutionDb;
using ZALTEVAN.Comun.DataBase.EvolutionDbDoc;
using ZALTEVAN.Comun.Enumerator;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;

using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;
using MailKit;
using MailKit.Net.Smtp;
using MimeKit;


namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// The ToolboxData markup gives a new instance its designer defaults: server attachment and
    /// template folders under ~/Resources, any file extension for attachments, htm* and txt
    /// templates, and From and Bcc hidden. The class implements IStateManager explicitly so that
    /// its own view state and the state of its sub-objects are saved and restored as a single
    /// array.
    /// </summary>
    [LocalizedDescription("ctlPanelToEditAndSendEmail")]
    [ToolboxData("<{0}:Email_Editor runat=\"server\" Width=\"100%\" BodyPanelStyle_Height=\"300px\" ParametersPanelLabelStyle-Font-Bold=\"True\" Attachments-ServerAttachments-Extensions=\"*\" Attachments-ServerAttachments-ResourcesUrl=\"~/Resources/attachments/\" Headers-From-Visible=\"False\" Headers-Bcc-Visible=\"False\" Templates-ResourcesUrl=\"~/Resources/templates\" Templates-Extensions=\"htm*,txt\"></{0}:Email_Editor>")]
    [ToolboxBitmap(typeof(Email_Editor), "Resources.Images.ico-email.bmp")]
    [DisplayName("Email EmailEditor")]
    [Designer(typeof(Email_EditorDesigner))]
    public class Email_Editor : Base_Editor, IStateManager
    {

        #region EVENTOS DOBJETOS

        /// <summary>
        /// Index 0 of the server attachment list counts as no selection, so only a real item adds
        /// an attachment. The selected resource's bytes are wrapped in a MemoryStream and added to
        /// the session message, and AttachAdd then draws its list entry.
        /// </summary>
        protected void ServerAttachmentsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Attachments.ServerAttachments.resourceDropDown.SelectedIndex > 0)
            {
                // Only the file-name part of the selected value becomes the attachment name, so
                // "~/Resources/attachments/a.pdf" gives "a.pdf".
                var filename = Path.GetFileName(Attachments.ServerAttachments.GetSelectedValue());

                var data = new Attachment(new MemoryStream(Attachments.ServerAttachments.GetSelectedResource()), filename);
                // Adding to the session-held message keeps the attachment across postbacks until
                // the mail is sent or the page is loaded fresh.
                SendMail.Attachments.Add(data);

                // AttachAdd gives the attachment a ContentId if it has none and renders a label
                // and a delete button keyed by that id.
                AttachAdd(data);
            }
        }

        /// <summary>
        /// An empty or whitespace file name means no file was chosen, and the click does nothing.
        /// Otherwise the upload is copied into a byte array sized to the stream's length, then
        /// attached and listed the same way as a server attachment.
        /// </summary>
        protected void FileUpload_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Attachments.FileUploadControl.FileName))
            {
                var filename = Attachments.FileUploadControl.FileName;
                var bytes = new byte[Attachments.FileUploadControl.FileContent.Length];
                Attachments.FileUploadControl.FileContent.Read(bytes, 0, bytes.Length);

                var data = new Attachment(new MemoryStream(bytes), filename);
                SendMail.Attachments.Add(data);

                AttachAdd(data);
            }
        }


        /// <summary>
        /// Delete buttons are given the ID "_B" + ContentId, so dropping the first two characters
        /// gives back the ContentId ("_Babc" gives "abc"). Passing true removes the attachment from
        /// the message as well as from the list.
        /// </summary>
        protected void AttachDelete_Click(object sender, EventArgs e)
        {
            var id = ((ImageButton)sender).ID.Substring(2);
            AttachDelete(id, true);
        }




        #endregion

        #region EVENTOS DE CONTROL

        /// <summary>
        /// Evento que se lanza cuando el usuario elige una plantilla de correo electrónico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TemplatesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The template text is placed before the current body, not in place of it. Only values
            // ending exactly in ".html" go through ToHtml; any other template is inserted as the
            // raw resource string.
            bodyEditor.SetCaption((Templates.resourceDropDown.SelectedValue.EndsWith(".html") ? Templates.GetSelectedResourceString().ToHtml() : Templates.GetSelectedResourceString()) + bodyEditor.GetCaption());

            // The subject takes the template's name only when it is blank, so a subject the user
            // typed is never overwritten.
            if (string.IsNullOrWhiteSpace(Headers.Subject.Text)) // COMPROBAMOS QUE LA SUBJECT ESTÄ VACÍA
            {
                Headers.Subject.Text = Templates.GetSelectedResourceName();
            }
        }

        /// <summary>
        /// Se lanza cuando el usuario quiere enviar el mensaje.
        /// Gestiona si el archivo es HTML o no para enviarlo con el mismo tipo
        /// que se edititó el texto.
        /// En los HTML, los archivos incrustados (imágenes, etc) o adjuntos
        /// se añaden como adjuntos al mensaje
        /// </summary>
        protected override void SendButton_Click(object sender, EventArgs e)
        {
            // The bool returned by Send is not used here, because Send already sets the message
            // and error labels and SentOk itself.
            this.Send();
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor con resources del control
        /// </summary>
        public Email_Editor()
            : base()
        {
            // The body starts as the FreeTextBox-based editor. CreateChildControls swaps it for
            // the CK editor body when EditorType asks for it.
            bodyEditor = freeTextBoxBody;

            // CREAMOS LAS PROPIEDADES
            AttachPanelStyle = new Style();
            ParametersPanelLabelStyle = new Style();
            ParametersPanelInputStyle = new Style();
            // SmtpServer and CancelButton start tracking view state as soon as they are built,
            // rather than waiting for this control's own TrackViewState.
            SmtpServer = new SmtpServer();
            ((IStateManager)SmtpServer).TrackViewState();
            Headers = new HeadersEmailEditor();
            Attachments = new Attachments();
            CancelButton = new HcButton(Localizer.GetString("CONTROL_CANCEL"), Localizer.GetString("CONTROL_CANCEL"), false);
            CancelButton.buttonControl.CssClass = "btnsecundario";
            ((IStateManager)CancelButton).TrackViewState();

            // GESTIONAMOS LAS PROPIEDADES
            SendButton.buttonControl.OnClientClick = ResourceDecoder.DecodeString(-507845990);
            // With UseSubmitBehavior off, ASP.NET renders a plain button whose postback script is
            // appended after OnClientClick, so the client script runs before the postback.
            SendButton.buttonControl.UseSubmitBehavior = false;
            SendButton.buttonControl.CssClass = "btnprincipal";

            // The panel heights are cleared so the panels size to their content. The body height
            // is applied to the editor through BodyPanelStyle_Height.
            BodyPanelStyle.Height = Unit.Empty;
            ParametersPanelStyle.Height = Unit.Empty;

            // APLICAMOS EL ESTILO HEREDADO
            this.CssClass = "container-hc";
            // Every panel and input style shares the same CSS class, so page-level CSS for that
            // class controls the whole layout.
            AttachPanelStyle.CssClass = "container-hc";
            ButtonPanelStyle.CssClass = "container-hc";
            this.ControlStyle.CssClass = "container-hc";
            ParametersPanelInputStyle.CssClass = "container-hc";
            ParametersPanelLabelStyle.CssClass = "container-hc";
            ParametersPanelStyle.CssClass = "container-hc";

            // A value of -1 marks "no stored document". Send then uses the document of the
            // transaction's initial contact when it rewrites resource links.
            SetStoredDocumentId(-1);
        }

        #endregion

        #region PROPIEDADES NO DESIGN

        /// <summary>
        /// Identificador del documento guardado con el que se editó el mensaje
        /// </summary>
        internal long GetStoredDocumentId()
        {
            // The id is kept in view state under the key "editorHora". A missing entry reads as
            // -1, and the stored value must be boxed as a long for the cast to work.
            var storedId = ViewState["editorHora"];

            return storedId == null ? -1 : (long)storedId;
        }

        internal void SetStoredDocumentId(long value)
        {
            ViewState["editorHora"] = value;
        }

        /// <summary>
        /// This returns null in design mode. At run time it returns the session's MailMessage,
        /// creating and storing one if none exists. Because the session key is fixed, every
        /// instance of this control in the same session works on the same message.
        /// </summary>
        private MailMessage SendMail
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }

                var message = (MailMessage)HttpContext.Current.Session["mailMessage"];

                if (message == null)
                {
                    message = new MailMessage();
                    HttpContext.Current.Session["mailMessage"] = message;
                }

                return message;
            }
        }

        #endregion

        #region DESIGN PROPERTIES

        /// <summary>
        /// Propiedad que guarda las propiedades las cabeceras del email
        /// </summary>
        [Category("Evolution")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("ctlMailheadersProperties")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public HeadersEmailEditor Headers { get; set; }

        /// <summary>
        /// Propiedad que obtiene el texto del mensaje Email. Puede ser HTML o no
        /// </summary>
        [Category("Evolution")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Localizable(true)]
        [DefaultValue("Mail content.")]
        public string Text
        {
            get
            {
                // Text does not use view state. It reads and writes the active body editor
                // directly, so its value depends on which editor CreateChildControls has selected.
                return bodyEditor.GetCaption();
            }
            set
            {
                bodyEditor.SetCaption(value);
            }
        }

        /// <summary>
        /// Propiedad que guarda la configuración del Servidor de correo
        /// </summary>
        [Category("Evolution")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("ctlMailSMTPServerProperties")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public SmtpServer SmtpServer { get; set; }


        /// <summary>
        /// Gets or sets SendBodyEncoding
        /// </summary>
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue(null)]
        public Encoding SendBodyEncoding
        {
            get
            {
                // The three encoding properties default to null. Send only overrides the
                // MailMessage's body, header or subject encoding when the matching property is
                // set.
                return (Encoding)ViewState["SendBodyEncoding"];
            }
            set
            {
                ViewState["SendBodyEncoding"] = value;
            }
        }

        /// <summary>
        /// Gets or sets SendHeadersEncoding
        /// </summary>
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue(null)]
        public Encoding SendHeadersEncoding
        {
            get
            {
                return (Encoding)ViewState["SendHeadersEncoding"];
            }
            set
            {
                ViewState["SendHeadersEncoding"] = value;
            }
        }

        /// <summary>
        /// Gets or sets SendSubjectEncoding
        /// </summary>
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue(null)]
        public Encoding SendSubjectEncoding
        {
            get
            {
                return (Encoding)ViewState["SendSubjectEncoding"];
            }
            set
            {
                ViewState["SendSubjectEncoding"] = value;
            }
        }

        /// <summary>
        /// Propiedad que guarda las propiedades de los adjuntos al mensaje
        /// </summary>
        [Category("Evolution")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [LocalizedDescription("ctlAttachmentsProperties")]
        [NotifyParentProperty(true)]
        public Attachments Attachments { get; set; }

        /// <summary>
        /// Propiedad que obtiene el botón para enviar o traspasar el mensaje
        /// </summary>
        [Category("Evolution")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DefaultValue(false)]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public HcButton CancelButton { get; set; }

        /// <summary>
        ///   La URL a la que se redirige al usuario luego de que el mensaje se haya enviado.
        /// </summary>
        ///
        /// <value>The navigate URL.</value>
        [Category("Evolution")]
        [LocalizedDescription("ctlDestinationURLToolTip")]
        [DefaultValue("")]
        [UrlProperty]
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [Localizable(true)]
        [Browsable(true)]
        public string NavigateUrl
        {
            get
            {
                // Convert.ToString turns a missing entry into an empty string, so an unset
                // NavigateUrl means Send stays on the page after success instead of redirecting.
                return Convert.ToString(ViewState["NavigateUrl"]);
            }
            set
            {
                ViewState["NavigateUrl"] = value;
            }
        }

        /// <summary>
        /// Propiedad que almacena el fichero que contendrá la firma del mensaje
        /// que se le añadirá al principio del mensaje, sea HTML o no. Este fichero
        /// puede tener parámetros.
        /// </summary>
        [Category("Evolution")]
        [LocalizedDescription("ctlFileWithMailSignature")]
        [DefaultValue("")]
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [Localizable(true)]
        [Browsable(true)]
        public string SignatureFile
        {
            get
            {
                // Like NavigateUrl, an unset value reads as an empty string, and SignatureFileLoad
                // then adds nothing.
                return Convert.ToString(ViewState["SignatureFile"]);
            }
            set
            {
                ViewState["SignatureFile"] = value;
            }
        }

        /// <summary>
        /// Propiedad que guarda las propiedades de las etiquetas de los parámetros del mensaje
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(null)]
        [LocalizedDescription("ctlParametersPanelStyle")]
        [NotifyParentProperty(true)]
        public Style ParametersPanelLabelStyle { get; set; }

        /// <summary>
        /// Propiedad que guarda las propiedades de los textBox de los parámetros del mensaje
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(null)]
        [LocalizedDescription("ctlParametersPanelTextbosStyle")]
        [NotifyParentProperty(true)]
        public Style ParametersPanelInputStyle { get; set; }

        /// <summary>
        /// Propiedad que guarda las propiedades de las áreas de adjuntos del mensaje
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(null)]
        [LocalizedDescription("ctlAttachmentsPanelStyle")]
        [NotifyParentProperty(true)]
        public Style AttachPanelStyle { get; set; }

        /// <summary>
        /// Barra de herramientas que se va a usar
        /// </summary>
        [Category("Layout")]
        [DefaultValue(typeof(ToolbarLayouts), "Default")]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public ToolbarLayouts ToolbarLayout
        {
            get
            {
                // The value is stored under "AdministrationToolbarLayout" and falls back to
                // ToolbarLayouts.Default when absent. It is handed to the editor in
                // CreateChildControls.
                var administrationToolbarLayout = ViewState["AdministrationToolbarLayout"];

                return administrationToolbarLayout != null ? (ToolbarLayouts)administrationToolbarLayout : ToolbarLayouts.Default;
            }
            set
            {
                ViewState["AdministrationToolbarLayout"] = value;
            }
        }

        /// <summary>
        /// Propiedad que obtiene la Altura del cuerpo del mensaje Email
        /// </summary>
        [Category("Layout")]
        [LocalizedDescription("ctlHeightMailEditionZone")]
        public Unit BodyPanelStyle_Height
        {
            get
            {
                // In design mode the panel style's height is shown. At run time the value comes
                // from bodyEditor.GetWidth.
                return DesignMode ? BodyPanelStyle.Height : bodyEditor.GetWidth();
            }
            set
            {
                // At run time the panel height is kept empty, and the value is always passed to
                // bodyEditor.SetWidth, in both modes.
                BodyPanelStyle.Height = DesignMode ? value : Unit.Empty;
                bodyEditor.SetWidth(value);
            }
        }
        #endregion

        #region PROPIEDADES DE DISEÑO OCULTAS

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Unit Height
        {
            get
            {
                // Height is hidden from the designer and IntelliSense but still forwards to the
                // base control.
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Propiedad que devuelve los controles hijos, creándolos si es necesario
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Any access to Controls first builds the child tree, so outside code never sees
                // an empty collection before CreateChildControls has run.
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Propiedad para saber si el mensaje es HTML o no
        /// </summary>
        [Category("Evolution")]
        [DefaultValue(true)]
        [LocalizedDescription("ctlMailIsHTML")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Localizable(true)]
        public bool IsBodyHtml
        {
            get
            {
                // The value lives in a plain field and not in view state, so it returns to true on
                // every request unless markup or code sets it again before Send.
                return isBodyHtml;
            }
            set
            {
                isBodyHtml = value;
            }
        }

        [Browsable(false)]
        public Control WYSIWYGControl
        {
            get
            {
                // This returns the host of whichever editor bodyEditor points to at the time.
                // Before CreateChildControls has run with EditorType.CKEditor, that is still the
                // FreeTextBox body.
                return bodyEditor.GetHostControl();
            }
        }

        /// <summary>
        /// Propiedad que almacena el tipo de editor que se va a usar
        /// </summary>
        [Localizable(true)]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(EditorType), "Default")]
        public EditorType EditorType
        {
            get
            {
                // The value is read from view state under "AdministrationEditorType", defaulting
                // to EditorType.Default. It must be set before CreateChildControls, which is where
                // the editor is swapped.
                var administrationEditorType = ViewState["AdministrationEditorType"];

                return administrationEditorType != null ? (EditorType)administrationEditorType : EditorType.Default;
            }
            set
            {
                ViewState["AdministrationEditorType"] = value;
            }
        }
        #endregion

        #region CHILD CONTROLS

        /// <summary>
        /// This points to the editor in use, freeTextBoxBody or ckEditorBody. All body reads and
        /// writes in the class go through it.
        /// </summary>
        private IBodyEditor bodyEditor;
        /// <summary>
        /// HTML is the default body format; see IsBodyHtml.
        /// </summary>
        private bool isBodyHtml = true;

        /// <summary>
        /// Attach_Panel holds the server attachment list, the upload controls and, while
        /// attachments exist, CancelPanel.
        /// </summary>
        private Panel Attach_Panel = new Panel { ID = "pnlAttach" };
        /// <summary>
        /// These result containers have view state turned off, so they keep nothing between
        /// requests.
        /// </summary>
        private HtmlGenericControl UploadResult = new HtmlGenericControl("div") { EnableViewState = false },
                                     TemplatesResult = new HtmlGenericControl("div") { EnableViewState = false },
                                     CancelResults = new HtmlGenericControl("div") { EnableViewState = false };

        /// <summary>
        /// CancelPanel holds one delete button and one label per listed attachment. It is removed
        /// from Attach_Panel once the message has no attachments.
        /// </summary>
        private HtmlGenericControl CancelPanel = new HtmlGenericControl("div") { ID = "pnlCANCEL" };

        /// <summary>
        /// DesignBodyTextBox only appears in design mode, standing in for the rich editor.
        /// </summary>
        private TextBox DesignBodyTextBox = new TextBox { Width = Unit.Percentage(100), TextMode = TextBoxMode.MultiLine, AutoPostBack = false };
        private FreeTextBoxBody freeTextBoxBody = new FreeTextBoxBody();
        private CkEditorBody ckEditorBody = new CkEditorBody();

        #endregion

        /// <summary>
        /// Método que crea los controles de usuario que usará el control. Si el editor es de tipo
        /// CKEditor, se sustituirá el editor de texto por él mismo. Se añaden los controles al
        /// control de usuario
        /// </summary>
        protected override void CreateChildControls()
        {
            // When switching to the CK editor, the width, back color and caption already set on
            // the FreeTextBox body are copied over first, so values assigned earlier are not lost.
            if (this.EditorType == EditorType.CKEditor)
            {
                this.ckEditorBody.SetWidth(this.bodyEditor.GetWidth());
                this.ckEditorBody.SetBackColor(this.bodyEditor.GetBackColor());
                this.ckEditorBody.SetCaption(this.bodyEditor.GetCaption());

                this.bodyEditor = this.ckEditorBody;
            }

            // In design mode styles are applied here so the designer shows them. At run time
            // OnPreRender applies them, and event handlers are wired here instead.
            if (this.DesignMode)
            {
                ApplyStyles();
            }
            else
            {
                // Delegate subscriptions do not survive between requests, so the handlers are
                // attached again each time the control tree is built.
                RegisterEvents();
            }

            Controls.Add(ErrorLabel);

            // Header rows are added in the order From, To, CC, Bcc, Subject.
            // CreateChildControls_Header skips any field that is not visible.
            CreateChildControls_Header(Headers.From);
            CreateChildControls_Header(Headers.To);
            CreateChildControls_Header(Headers.CC);
            CreateChildControls_Header(Headers.Bcc);
            CreateChildControls_Header(Headers.Subject);

            // The attachment section is built only when user uploads or the server list are
            // enabled. Its result div goes into ParametersPanel before Attach_Panel does.
            if (this.Attachments.UserAttachmentsEnabled || this.Attachments.ServerAttachments.Visible)
            {
                ParametersPanel.Controls.Add(UploadResult);

                BuildParametersPanel(Attach_Panel, this.Attachments.HeaderLabel, "100%");

                if (this.Attachments.ServerAttachments.Visible)
                {
                    Attachments.ServerAttachments.resourceDropDown.Style["float"] = "left";
                    Attach_Panel.Controls.Add(Attachments.ServerAttachments.resourceDropDown);
                }

                if (this.Attachments.UserAttachmentsEnabled)
                {
                    var div = new HtmlGenericControl("div");
                    div.Style.Add(HtmlTextWriterStyle.VerticalAlign, VerticalAlign.Middle.ToString());

                    // When both sources are shown, the upload gets its own label and the controls
                    // float left beside the list. With uploads only, the header label text is
                    // cleared instead.
                    if (this.Attachments.ServerAttachments.Visible)
                    {
                        div.Controls.Add(Attachments.UploadLabel);
                        Attachments.FileUploadControl.Style["float"] = "left";
                        Attachments.FileUploadControl.Style["-moz-margin-end"] = "20px";
                        div.Style["float"] = "left";
                    }
                    else
                    {
                        Attachments.HeaderLabel.Text = string.Empty;
                    }

                    div.Controls.Add(Attachments.FileUploadControl);

                    Attachments.AddButton.Style["float"] = "left";
                    Attachments.AddButton.Style["clear"] = "left";
                    div.Controls.Add(Attachments.AddButton);

                    Attach_Panel.Controls.Add(div);
                }

                // Setting InnerHtml replaces whatever CancelPanel held with a single literal. That
                // is why it runs before the AttachAdd calls below, whose buttons and labels are
                // appended after that literal.
                CancelPanel.InnerHtml = ResourceDecoder.DecodeString(-507846216) + Page.ClientScript.GetWebResourceUrl(GetType(), ResourceDecoder.DecodeString(-507844163)) + ResourceDecoder.DecodeString(-507846530);

                if (this.DesignMode)
                {
                    // Two sample entries show the designer what the attachment list looks like.
                    AttachAdd(Localizer.GetString("CONTROL_ATT_NAME1"), ResourceDecoder.DecodeString(-507867699));
                    AttachAdd(Localizer.GetString("CONTROL_ATT_NAME2"), ResourceDecoder.DecodeString(-507867676));

                    Attach_Panel.Controls.Add(CancelPanel);
                }
                else if (SendMail.Attachments.Count > 0)
                {
                    // The list entries have view state turned off and are rebuilt on each request
                    // from the session message's attachments, so they match what will actually be
                    // sent.
                    SendMail.Attachments.ToList().ForEach(AttachAdd);
                    Attach_Panel.Controls.Add(CancelPanel);
                }

                ParametersPanel.Controls.Add(Attach_Panel);
            }

            // SÍ EXISTEN PLANTILLAS, SE CARGAN EN EL DROPDOWNLIST
            if (Templates.Visible)
            {
                // The template dropdown, with its label, appears only when Templates is visible,
                // and goes after the header and attachment rows.
                ParametersPanel.Controls.Add(TemplatesResult);
                BuildParametersPanel(ParametersPanel, TemplatesLabel, Templates.resourceDropDown, "100%");
            }

            ParametersPanel.Style["float"] = "left"; // APLICAMOS FORMATO DE CGI
            ParametersPanel.Style["clear"] = "left";

            Controls.Add(ParametersPanel);
            Controls.Add(CancelResults);

            BodyPanel.Style["clear"] = "left";

            if (this.DesignMode)
            {
                // In design mode the placeholder textbox uses the configured body height, or
                // bodyEditor.GetWidth when that height is empty.
                this.DesignBodyTextBox.Height = BodyPanelStyle.Height.IsEmpty ? bodyEditor.GetWidth() : BodyPanelStyle.Height;
                BodyPanel.Controls.Add(DesignBodyTextBox);
            }
            else
            {
                // At run time the editor takes its back color and toolbar layout from this
                // control.
                this.bodyEditor.SetBackColor(this.BackColor);
                this.bodyEditor.SetToolbarLayout(this.ToolbarLayout);

                // The signature is inserted only into an empty body. On postbacks where the body
                // already has text, including the signature itself, it is not added again.
                if (string.IsNullOrWhiteSpace(this.bodyEditor.GetCaption()))
                {
                    this.SignatureFileLoad();
                }

                BodyPanel.Controls.Add(this.bodyEditor.GetHostControl());
            }

            Controls.Add(BodyPanel);

            ErrorLabelVisible = true;

            MsgLabel.Style["clear"] = "left";
            MsgLabel.Style["margin-top"] = "5px";
            MsgLabel.Style["display"] = "block";

            MsgLabelVisible = true;
            Controls.Add(MsgLabel);

            // AÑADIMOS EL BOTÓN DE CANCELAR Y LE MODIFICAMOS ALGUNAS PROPIEDADES
            if (CancelButton.Visible)
            {
                // The Cancel button is added only when visible. Both buttons float right, so the
                // one added first, Cancel, ends up rightmost and Send sits to its left.
                CancelButton.buttonControl.Style["margin-top"] = "10px";
                CancelButton.buttonControl.Style["clear"] = "left";
                CancelButton.buttonControl.Style["float"] = "right";

                ButtonPanel.Controls.Add(CancelButton.buttonControl);
            }

            // AÑADIMOS EL BOTÓN DE ENVIAR Y LE MODIFICAMOS ALGUNAS PROPIEDADES
            SendButton.buttonControl.Style["margin-top"] = "10px";
            SendButton.buttonControl.Style["clear"] = "left";
            SendButton.buttonControl.Style["float"] = "right";
            // The Send button is always added, even when Cancel is hidden.
            ButtonPanel.Controls.Add(SendButton.buttonControl);

            // AÑADIMOS EL BUTTONPANEL
            Controls.Add(ButtonPanel);

            // AÑADIMOS EL SEPARADOR FINAL
            Controls.Add(ButtonPanelSeparator);
        }

        protected override void OnInit(EventArgs e)
        {
            // Only on a first, non-postback run-time request is any message left in the session
            // disposed and removed, so each new page load starts a fresh draft. Because the
            // SendMail getter creates a message when none exists, an empty one may be created here
            // and disposed straight away.
            if (!DesignMode && !Page.IsPostBack)
            {
                // BORRAMOS ALGUNAS PROPIEDADES DEL MENSAJE, SI LAS HAY, EN EL CLIENTE
                if (SendMail != null)
                {
                    SendMail.Dispose();
                }
                HttpContext.Current.Session["mailMessage"] = null;
            }
        }

        /// <summary>
        /// Evento OnPreRender que gestiona la visualización de los distintos controles
        /// en función de lo que se especiqiue en las propiedades de diseño. Además aplica
        /// los estilos que el usuario desee y los registra en la página. Para cada
        /// mensaje quita del control de adjuntos los que están incrustados en el cuerpo
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Styles are merged on every request just before rendering, after any event handlers
            // have changed the controls.
            ApplyStyles();
            RegisterScripts();

            // After a successful send, the form parts are hidden so that only the message labels
            // remain.
            if (SentOk)
            {
                ParametersPanel.Visible = false;
                BodyPanel.Visible = false;
                Attach_Panel.Visible = false;
                SendButton.buttonControl.Visible = false;
                CancelButton.buttonControl.Visible = false;
            }

            if (this.Attachments.UserAttachmentsEnabled || this.Attachments.ServerAttachments.Visible)
            {
                // Attachments referenced inline from the body should not also appear as removable
                // items. Each <img> tag is scanned for an id after '#' or '?id=' up to the next
                // quote. For example, ` src="pic#abc"` yields "abc".
                if (!DesignMode && SendMail.Attachments.Count > 0)
                {
                    var linkedAttachmentIds = new List<string>();

                    if (bodyEditor.GetCaption() != null)
                    {
                        foreach (Match match in Regex.Matches(bodyEditor.GetCaption(), @"<img(.+?)>"))
                        {
                            var resourceMatch = Regex.Match(match.Groups[1].Value, @"(#|\?id=)(.+?)('|"")", RegexOptions.Singleline);
                            if (resourceMatch.Success)
                            {
                                linkedAttachmentIds.Add(resourceMatch.Groups[2].Value);
                            }
                        }
                    }

                    // Attachments whose ContentId was found in the body lose only their list
                    // entry. AttachDelete(Attachment) passes false, so they stay in the message
                    // and still get sent.
                    SendMail.Attachments.Where(a => linkedAttachmentIds.Contains(a.ContentId)).ToList().ForEach(AttachDelete);
                }
            }

            base.OnPreRender(e);

            // The server attachment list is refreshed after base pre-render, and only while its
            // panel is visible.
            if (Attach_Panel.Visible && Attachments.ServerAttachments.Visible)
            {
                Attachments.ServerAttachments.RefreshList();
            }
        }

        /// <summary>
        /// Método que registra los distintos eventos
        /// </summary>
        private void RegisterEvents()
        {
            // The Send click, template selection, server attachment selection and upload button
            // are all handled by this control's own methods.
            SendButton.buttonControl.Click += this.SendButton_Click;
            Templates.SelectedIndexChanged += this.TemplatesList_SelectedIndexChanged;
            this.Attachments.ServerAttachments.SelectedIndexChanged += this.ServerAttachmentsList_SelectedIndexChanged;
            this.Attachments.AddButton.Click += this.FileUpload_Click;
        }

        /// <summary>
        /// Método que aplica los distintos estilos al control
        /// </summary>
        private void ApplyStyles()
        {
            // FORZAR SETVALUES PARA ACTUALIZAR LAS COSAS QUE DEBAN SER ACTUALIZADAS
            SetValues();

            // Style.MergeWith only copies properties the target has not already set, so anything
            // set directly on a panel or label takes priority over these shared style properties.
            this.ButtonPanel.ControlStyle.MergeWith(ButtonPanelStyle);
            this.ParametersPanel.ControlStyle.MergeWith(ParametersPanelStyle);
            this.BodyPanel.ControlStyle.MergeWith(BodyPanelStyle);

            Attach_Panel.ControlStyle.MergeWith(AttachPanelStyle);

            // The label style goes to every label and the input style to every input, across
            // headers, attachments and templates.
            Headers.LabelStyleMergeWith(ParametersPanelLabelStyle);
            Attachments.HeaderLabel.ControlStyle.MergeWith(ParametersPanelLabelStyle);
            Attachments.UploadLabel.ControlStyle.MergeWith(ParametersPanelLabelStyle);
            TemplatesLabel.ControlStyle.MergeWith(ParametersPanelLabelStyle);

            Headers.InputStyleMergeWith(ParametersPanelInputStyle);
            Templates.resourceDropDown.ControlStyle.MergeWith(ParametersPanelInputStyle);
            Attachments.ServerAttachments.resourceDropDown.ControlStyle.MergeWith(ParametersPanelInputStyle);
            Attachments.FileUploadControl.ControlStyle.MergeWith(ParametersPanelInputStyle);
        }

        /// <summary>
        /// Método que registra los distintos javascript del control.
        /// </summary>
        private void RegisterScripts()
        {
            // The script blocks the UI during AJAX calls. In text inputs, Enter moves focus to the
            // next text input. On the last one it clicks Send, shows the processing message and
            // hides the error label.
            var sb = new StringBuilder();

            // PERMITIMOS ACTIVAR EL BOTÓN DE ENVÍAR CON LA TECLA "RETURN"
            sb.AppendFormat("$(document).ready(function () {{$(document).ajaxStart($.blockUI).ajaxStop($.unblockUI);}});");
            // AppendFormat treats braces as format markers even when no arguments are given, so
            // each literal JavaScript brace is written doubled ("{{" outputs "{").
            sb.AppendFormat("$('input:text').bind(\"keydown\", function (e) {{var n = $(\"input:text\").length;if (e.which == 13) {{e.preventDefault();var nextIndex = $('input:text').index(this) + 1;if(nextIndex < n) {{$('input:text')[nextIndex].focus();}}else {{");
            sb.AppendFormat("                            document.getElementById('{0}').click();", SendButton.buttonControl.ClientID);
            // MOSTRAMOS UN MENSAJE INFORMATIVO DURANTE EL PROCESO DE CARGA
            sb.AppendFormat("                            $('#{0}').text('{1}');", MsgLabel.ClientID, Localizer.GetString("CONTROL_PROCCESING"));
            sb.AppendFormat("                            $('#{0}').hide();", ErrorLabel.ClientID);

            sb.AppendFormat("                          }}}});");

            // The final "});" uses Append, not AppendFormat, so its brace is written single.
            sb.Append("});");

            // The key includes ClientID, so each instance registers its script once. A second
            // registration with the same type and key is ignored.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), ClientID + "_Confirmaciones", sb.ToString(), true);

            sb.Clear();
        }

        #region HELPERS
        /// <summary>
        /// Método que añade un adjunto a la ventana del mensaje y que gestiona los gráficos apropiados
        /// </summary>
        /// <param name="attachName">Adjunto a añadir</param>
        /// <param name="attachId">Id del adjunto en la ventana del mensaje</param>
        private void AttachAdd(string attachName, string attachId)
        {
            // The label ID is "_C" + attachId and the button ID is "_B" + attachId. AttachDelete
            // and AttachDelete_Click find the controls through these prefixes.
            var labelFile = new Label
            {
                Text = attachName,
                ID = "_C" + attachId,
                EnableViewState = false
            };

            labelFile.Style.Add("float", "left");

            var imageButton = new ImageButton
            {
                ID = "_B" + attachId,
                ToolTip = Localizer.GetString("CONTROL_DELETE"),
                ImageUrl = Page.ClientScript.GetWebResourceUrl(GetType(), "Resources.Images.clear.png"),
                AlternateText = attachName
            };

            // Because the list is rebuilt on every request, the delete handler is attached again
            // each time a button is created.
            imageButton.Click += AttachDelete_Click;
            imageButton.Style.Add("float", "left");

            CancelPanel.Controls.Add(imageButton);
            CancelPanel.Controls.Add(labelFile);

            // CancelPanel is added to Attach_Panel only once, however many attachments are listed.
            if (!Attach_Panel.Controls.Contains(CancelPanel))
            {
                Attach_Panel.Controls.Add(CancelPanel);
            }
        }

        /// <summary>
        /// Método que añade un adjunto del mensaje a la ventana del mensaje
        /// </summary>
        /// <param name="attachment">Adjunto a añadir</param>
        private void AttachAdd(Attachment attachment)
        {
            // Mono leaves an attachment's ContentId empty, where .NET makes a new one when it is first read
            if (string.IsNullOrEmpty(attachment.ContentId)) attachment.ContentId = Guid.NewGuid().ToString();
            // The entry shows the attachment's Name, and its ContentId becomes the key used by the
            // delete button and by inline-image matching.
            AttachAdd(attachment.Name, attachment.ContentId);
        }

        /// <summary>
        /// Método que elimina un adjunto dado del mensaje que se va a enviar
        /// </summary>
        /// <param name="toDelete">Adjunto a eliminar</param>
        /// <param name="fromField">Indica si debe eliminarse tb el adjunto del campo de mensajes archivados</param>
        private void AttachDelete(string toDelete, bool fromField)
        {
            // When fromField is true, the attachment is removed from the session message as well.
            // An unknown id finds null, and the collection's Remove then returns false and changes
            // nothing.
            if (fromField)
            {
                SendMail.Attachments.Remove(SendMail.Attachments.FirstOrDefault(a => a.ContentId == toDelete));
            }

            // The label and the button are removed separately, and each only if present, so a
            // half-built entry does not cause an error.
            var cancelLabel = CancelPanel.Controls.Cast<Control>().FirstOrDefault(c => c.ID == "_C" + toDelete);

            if (cancelLabel != null)
            {
                CancelPanel.Controls.Remove(cancelLabel);
            }

            var cancelButton = CancelPanel.Controls.Cast<Control>().FirstOrDefault(c => c.ID == "_B" + toDelete);

            if (cancelButton != null)
            {
                CancelPanel.Controls.Remove(cancelButton);
            }

            // Once the message holds no attachments, the whole delete list is removed. Calls with
            // fromField false do not change the count, so they never reach this.
            if (SendMail.Attachments.Count == 0)
            {
                Attach_Panel.Controls.Remove(CancelPanel);
            }
        }

        /// <summary>
        /// Método que quita un adjunto de la ventana del mensaje sin eliminarlo del mensaje
        /// </summary>
        /// <param name="attachment">Adjunto a quitar</param>
        private void AttachDelete(Attachment attachment)
        {
            // Used for inline images: only the visible entry goes, and the attachment stays in the
            // message.
            AttachDelete(attachment.ContentId, false);
        }

        /// <summary>
        /// Método que añade un control a otro control y que añade junto con él su etiqueta. Además le aplica
        /// los estilos correspondientes
        /// </summary>
        /// <param name="field">Control que se añadirá a la etiqueta del control</param>
        private void CreateChildControls_Header(HeaderInput field)
        {
            // A hidden header field adds neither its label nor its input.
            if (field.Visible)
            {
                BuildParametersPanel(ParametersPanel, field.TitleLabel, field.InputBox, "100%");
            }
        }

        /// <summary>
        /// Método que aplica el layout adecuado a los controles del editor
        /// </summary>
        ///
        /// <param name="parametersPanel">The parameters panel.</param>
        /// <param name="label">The label.</param>
        /// <param name="control">The control.</param>
        /// <param name="controlWidth">Width of the control.</param>
        private void BuildParametersPanel(Panel parametersPanel, Label label, WebControl control, string controlWidth)
        {
            // The label width is always "100%" here, and only the control's width comes from the
            // controlWidth argument.
            BuildParametersPanel(parametersPanel, label, "100%");

            control.Style.Add(HtmlTextWriterStyle.VerticalAlign, VerticalAlign.Middle.ToString());
            control.Width = new Unit(controlWidth);

            parametersPanel.Controls.Add(control);
        }

        /// <summary>
        /// Builds the parameters panel.
        /// </summary>
        /// <param name="parametersPanel">The parameters panel.</param>
        /// <param name="label">The label.</param>
        /// <param name="labelWidth">Width of the label.</param>
        private void BuildParametersPanel(Panel parametersPanel, Label label, string labelWidth)
        {
            // Any inherited text-align is removed before left alignment is added, so the label
            // always renders left-aligned with a 10px left margin.
            label.Style.Remove(HtmlTextWriterStyle.TextAlign);
            label.Style.Add(HtmlTextWriterStyle.TextAlign, HorizontalAlign.Left.ToString());

            label.Style.Add(HtmlTextWriterStyle.MarginLeft, "10px");
            label.Style.Add(HtmlTextWriterStyle.VerticalAlign, VerticalAlign.Middle.ToString());
            label.Width = new Unit(labelWidth);

            parametersPanel.Controls.Add(label);
        }

        /// <summary>
        /// Set an error message
        /// </summary>
        private void SetError(string errorMessage)
        {
            // The stored last error combines a localized prefix, the message and a fixed suffix.
            // The error label shows only the raw message, and the success text is cleared so the
            // two never show together.
            SetLastErrorMessage(Localizer.GetString("STILL_NO_CONNECTED") + ": " + errorMessage + ResourceDecoder.DecodeString(-507838857));

            Traces.Error(errorMessage);

            ErrorLabelText = errorMessage;
            MsgLabelText = string.Empty; // SI HA HABIDO UN ERROR NO SE DEBERÁ MOSTRAR LA INFORMACIÓN DEL PROCESO SATISFACTORIO
        }


        /// <summary>
        /// The contents of the signature resource are placed before the current body. Nothing
        /// happens when SignatureFile is empty.
        /// </summary>
        public void SignatureFileLoad()
        {
        	if (!string.IsNullOrWhiteSpace(SignatureFile))
        	{
        		this.bodyEditor.SetCaption(ResourcesXX.GetResourceString(SignatureFile, string.Empty) + this.bodyEditor.GetCaption());
        	}
        }

        /// <summary>
        /// CancelInvoked is raised with null sender and null arguments, and only when something has
        /// subscribed.
        /// </summary>
        public void Cancel()
        {
            if (CancelInvoked != null)
            {
                CancelInvoked(null, null);
            }
        }
        #endregion

        #region MAIL SERVER

        /// <summary>
        /// Helper method to remove HTML tags from the specified HTML
        /// </summary>
        /// <param name="source">HTML structure</param>
        /// <returns>The cleaned text</returns>
        private string RemoveHtml(string source)
        {
            // The order of steps matters. HtmlDecode runs first, then any remaining &lt; and &gt;
            // from double-encoded text are turned into angle brackets. After that, prefixed tags
            // such as <o:p> are dropped, "<br/>" becomes a newline, and all other tags are
            // stripped. For example, "a&lt;br/&gt;b" becomes "a" + newline + "b". Only the exact
            // form "<br/>" becomes a newline; "<br>" is simply removed.
            var regexBreakLine = new Regex("<br/>", RegexOptions.Multiline);
            var regexNamespaceTag = new Regex(@"<\/?([a-zA-z]+):\w*>", RegexOptions.Multiline);
            var regexTags = new Regex("<[^>]*>", RegexOptions.Multiline);
            var value = source;

            value = WebUtility.HtmlDecode(value);

            var regexLessThan = new Regex("&lt;", RegexOptions.Multiline);
            value = regexLessThan.Replace(value, "<");
            var regexGreaterThan = new Regex("&gt;", RegexOptions.Multiline);
            value = regexGreaterThan.Replace(value, ">");

            value = regexNamespaceTag.Replace(value, string.Empty);

            value = regexBreakLine.Replace(value, Environment.NewLine);
            value = regexTags.Replace(value, string.Empty);

            return value;
        }

        /// <summary>
        /// Validação do formato de Urls
        /// </summary>
        /// <param name="url">String Url a ser verificada.</param>
        /// <returns>Retorna true caso o formato da url seja correto, false em caso contrário.</returns>
        private bool IsWellFormedUri(string url)
        {
            Uri uri;
            // Only absolute URIs count. A relative path such as "images/a.png" returns false,
            // which SplitHtmlAndResources treats as a local file to embed.
            return Uri.TryCreate(url, UriKind.Absolute, out uri);
        }

        /// <summary>
        /// Extracts images out of HTML into LinkedResources.
        /// Images can be embedded or link to external urls.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <param name="linkedResources">The images extracted as linked resources.</param>
        /// <param name="fixedHtml">The html with embedded resources fixed (no longer containing actual image bytes), or null if nothing changed.</param>
        private void SplitHtmlAndResources(string html,
            out List<LinkedResource> linkedResources, out string fixedHtml)
        {
            // srcRegex matches from "src=" to the end of the current line. Given `<img src="a.png"
            // alt="x">`, the match is `src="a.png" alt="x">`, with url "a.png".
            const string srcRegex = @"src\s*=\s*""?(?<url>.+?)(?=>|\s|"").*";   // Looks for src="filename" or src=filename
            const string base64Regex = @"src=[""'](data:(?<mime>image\/.+?);base64,(?<data>.*?))[""']"; // Looks for src="data:image/image_type;base64,image_content"

            // repairHtmlDoc records whether any image was rewritten. Without it, fixedHtml stays
            // null and the caller uses its own HTML.
            var repairHtmlDoc = false;

            linkedResources = new List<LinkedResource>();
            fixedHtml = null;

            var sb = new StringBuilder();

            var lastIndex = 0;

            var xml = new XmlDocument();
            foreach (Match match in new Regex(srcRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled).
                Matches(html))
            {
                var allSrcAttribute = match.Value;
                // The text between the previous match and this one is copied unchanged, so the
                // output rebuilds the HTML piece by piece.
                sb.Append(html.Substring(lastIndex, match.Index - lastIndex));
                var embeddedDoc = false;

                try
                {
                    // The matched text is parsed as XML. If parsing fails, the text is kept as it
                    // was and only a debug trace is written.
                    xml.Load(new StringReader(allSrcAttribute));
                    embeddedDoc = true;
                }
                catch (Exception)
                {
                    Traces.Debug(Localizer.GetString("CONTROL_CANNOT_PROC_IMAGE") + ": " + allSrcAttribute + ". " + Localizer.GetString("CONTROL_WILL_USE_IMAGE"));
                }

                if (embeddedDoc)
                {
                    foreach (XmlElement el in xml)
                    {
                        if (el.Attributes["src"] != null)
                        {
                            var url = el.Attributes["src"].Value;

                            if (!IsWellFormedUri(url) && MimeMapping.GetMimeMapping(url).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                            {
                                var resource = new LinkedResource(HttpContext.Current.Server.MapPath(url)) { ContentId = Guid.NewGuid().ToString() };
                                linkedResources.Add(resource);

                                el.Attributes["src"].Value = string.Format("cid:{0}", resource.ContentId);

                                repairHtmlDoc = true;
                                el.RemoveAttribute("embedded");
                            }
                        }
                    }

                    // When parsing worked, the element is serialized back, with any rewrites, in
                    // place of the original text.
                    sb.Append(xml.InnerXml);
                }
                else
                {
                    sb.Append(allSrcAttribute);
                }

                // lastIndex moves past the match so the next copy starts right after it.
                lastIndex = match.Index + match.Length;
            }

            // Text after the last match is copied onto the output when more than one character
            // remains. With no matches at all, this copies the whole input.
            if (lastIndex < html.Length - 1)
            {
                sb.Append(html.Substring(lastIndex));
            }

            var fixedHtmlTemp = sb.ToString();


            // Data-URI images become in-memory LinkedResources. For
            // `src="data:image/png;base64,<data>"`, the mime is "image/png" and the bytes come
            // from decoding <data>.
            foreach (Match match in Regex.Matches(fixedHtmlTemp, base64Regex, RegexOptions.IgnoreCase | RegexOptions.Compiled))
            {
                try
                {
                    var fullMatch = match.Value;
                    var mime = match.Groups["mime"].Value;

                    var resource = new LinkedResource(new MemoryStream(Convert.FromBase64String(match.Groups["data"].Value))) { ContentId = Guid.NewGuid().ToString(), ContentType = new System.Net.Mime.ContentType(mime) };

                    linkedResources.Add(resource);

                    // srcRegex is run again on the data-URI match to get the exact text to
                    // replace. Replace then swaps every occurrence of that text for src="cid:<new
                    // id>".
                    var oldReference = Regex.Match(fullMatch, srcRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled).Value;

                    fixedHtmlTemp = fixedHtmlTemp.Replace(oldReference, @"src=""cid:" + resource.ContentId + @"""");

                    repairHtmlDoc = true;
                }
                catch (Exception ex)
                {
                    // A failed decode is traced with the first 20 characters of the match, and
                    // that image is left as it was in the HTML.
                    Traces.Trace(Localizer.GetString("CONTROL_ERROR_BASE64_IMAGE") + match.Value.Substring(0, Math.Min(20, match.Value.Length)) + " - " + ex.Message);
                }
            }

            // fixedHtml stays null when nothing was rewritten. Send checks for this to choose a
            // view with or without linked resources.
            if (!repairHtmlDoc)
            {
                return;
            }

            fixedHtml = fixedHtmlTemp;
        }

        /// <summary>
        /// Método que parsea los destinatarios del mensaje recibidos en los campos
        /// TO, CC y BCC, compone el mensaje y lo envía. Devuelve true si el mensaje
        /// se ha enviado correctamente
        /// </summary>
        /// <returns></returns>
        public override bool Send()
        {
            // The previous error is cleared first. The checks then run in order: host, sender,
            // recipient, subject. The first failure sets the error and returns false before the
            // session message is touched.
            SetLastErrorMessage(string.Empty);

            if (string.IsNullOrWhiteSpace(SmtpServer.Host))
            {
                SetError(Localizer.GetString("CONTROL_NO_SMTP_SERVER"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(Headers.From.Text))
            {
                SetError(Localizer.GetString("CONTROL_NO_SENDER"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(Headers.To.Text))
            {
                SetError(Localizer.GetString("CONTROL_NO_RECIPIENT"));
                return false;
            }

            if (string.IsNullOrWhiteSpace(Headers.Subject.Text))
            {
                SetError(Localizer.GetString("CONTROL_NO_SUBJECT"));
                return false;
            }

            try
            {
                // An invalid From address makes MailAddress throw. The catch at the end shows that
                // message and returns false.
                this.SendMail.From = new MailAddress(this.Headers.From.Text);

                // The To, CC and Bcc lists are cleared on each attempt because the message lives
                // in the session. Without this, a retry after a failed send would add every
                // address again.
                SendMail.To.Clear();
                foreach (var toAddress in this.Headers.To.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    //IDN MODIFICADO, CAMBIO DE MailAddress POR String
                    if (!string.IsNullOrWhiteSpace(toAddress))
                    {
                        this.SendMail.To.Add(toAddress.Trim());
                    }
                }

                SendMail.CC.Clear();
                if (!string.IsNullOrWhiteSpace(Headers.CC.Text))
                {
                    foreach (var ccAddress in Headers.CC.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        //IDN MODIFICADO, CAMBIO DE MailAddress POR String
                        if (!string.IsNullOrWhiteSpace(ccAddress))
                        {
                            SendMail.CC.Add(ccAddress.Trim());
                        }
                    }
                }

                SendMail.Bcc.Clear();
                if (!string.IsNullOrWhiteSpace(Headers.Bcc.Text))
                {
                    foreach (var bccAddress in Headers.Bcc.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        //IDN MODIFICADO, CAMBIO DE MailAddress POR String
                        if (!string.IsNullOrWhiteSpace(bccAddress))
                        {
                            SendMail.Bcc.Add(bccAddress.Trim());
                        }
                    }
                }

                SendMail.Subject = Headers.Subject.Text;

                // Si la caja de texto está vacia se carga el fichero de firma
                if (string.IsNullOrWhiteSpace(this.bodyEditor.GetCaption()))
                {
                    this.SignatureFileLoad();
                }

                SendMail.IsBodyHtml = IsBodyHtml;
                // Alternate views are cleared for the same reason as the recipients: a retry would
                // otherwise add a second copy of the HTML view.
                SendMail.AlternateViews.Clear();
                if (SendMail.IsBodyHtml)
                {
                    // Resource links carry a document id: the one stored through
                    // SetStoredDocumentId, or the transaction's initial contact document when that
                    // is -1.
                    var documentId = this.GetStoredDocumentId() == -1 ? Gestion.Transaccion.ContactoInicial.Document.IdDocument : this.GetStoredDocumentId();

                    var assignedVirtualPath = VirtualPathUtility.ToAbsolute("~/Resource.aspx");
                    // Editor links to stored resources are turned into cid references by dropping
                    // everything up to the index. With app root "/app" and document 42,
                    // "/app/Resource.aspx?id=42&amp;index=3" becomes "cid:3". The result then goes
                    // through ToHtmlDecode before images are extracted.
                    var bodyWithResources = this.bodyEditor.GetHtmlContent().Replace(assignedVirtualPath + "?id=" + HttpUtility.UrlEncode(documentId.ToString()) + "&amp;index=", "cid:");
                    var bodyWithResourcesClean = bodyWithResources.ToHtmlDecode();

                    string fixedHtml;

                    List<LinkedResource> linkedResources;

                    this.SplitHtmlAndResources(bodyWithResourcesClean, out linkedResources, out fixedHtml);
                    // When images were extracted, the HTML view carries them as linked resources.
                    // Otherwise the cleaned HTML is used as it is. In both cases the HTML is sent
                    // only as an alternate view.
                    if (fixedHtml != null)
                    {
                        var htmlView = AlternateView.CreateAlternateViewFromString(fixedHtml, this.SendBodyEncoding, MediaTypeNames.Text.Html);

                        foreach (var resource in linkedResources)
                        {
                            htmlView.LinkedResources.Add(resource);
                        }

                        SendMail.AlternateViews.Add(htmlView);
                    }
                    else
                    {
                        var htmlView = AlternateView.CreateAlternateViewFromString(bodyWithResourcesClean, this.SendBodyEncoding, MediaTypeNames.Text.Html);

                        SendMail.AlternateViews.Add(htmlView);
                    }
                }
                else
                {
                    // A plain-text body is made by stripping markup from the editor caption with
                    // RemoveHtml.
                    SendMail.Body = this.RemoveHtml(this.bodyEditor.GetCaption());
                }

                // Each encoding is applied only when set, so an unset one leaves the MailMessage
                // default in place.
                if (this.SendBodyEncoding != null)
                {
                    SendMail.BodyEncoding = this.SendBodyEncoding;
                }

                if (this.SendHeadersEncoding != null)
                {
                    SendMail.HeadersEncoding = this.SendHeadersEncoding;
                }

                if (this.SendSubjectEncoding != null)
                {
                    SendMail.SubjectEncoding = this.SendSubjectEncoding;
                }

                // The System.Net.Mail message is converted with MimeMessage.CreateFromMailMessage
                // and sent with MailKit. Port 587 with SSL uses STARTTLS.
                // SmtpServer.DefaultSmtpPort without SSL connects with no TLS. Any other setup
                // goes to the bool overload, where true means TLS from the start (for example port
                // 465) and false means STARTTLS when the server offers it.
                using (var client = new MailKit.Net.Smtp.SmtpClient())
                {
                    if (SmtpServer.Port == 587 && SmtpServer.EnableSsl)
                    {
                        client.Connect(SmtpServer.Host, SmtpServer.Port, MailKit.Security.SecureSocketOptions.StartTls);
                    }
                    else if (SmtpServer.Port == SmtpServer.DefaultSmtpPort && !SmtpServer.EnableSsl)
                    {
                        client.Connect(SmtpServer.Host, SmtpServer.Port, MailKit.Security.SecureSocketOptions.None);
                    }
                    else
                    {
                        client.Connect(SmtpServer.Host, SmtpServer.Port, SmtpServer.EnableSsl);
                    }

                    // The client logs in only when a user name is set; otherwise it sends without
                    // authentication.
                    if (!string.IsNullOrEmpty(SmtpServer.User))
                    {
                        client.Authenticate(SmtpServer.User, SmtpServer.Password);
                    }

                    client.Send(MimeMessage.CreateFromMailMessage(SendMail));

                    // Disconnect(true) sends QUIT before the connection closes.
                    client.Disconnect(true);
                }

                // A copy is stored only when Gestion is loaded and the transaction id is positive.
                // The mail has already gone out at this point, so a failure while storing reports
                // an error after sending and leaves the session message in place.
                if (Gestion.IsLoaded && Gestion.Transaccion.IdTransaccion > 0)
                {
                    // SE GUARDA EL DOCUMENTO PARA DARLO DE ALTA EN LA BD - SE DEBE AÑADIR ASÍ, YA QUE
                    // UN MAILMESSAGE CON ADJUNTOS NECESITA HABITUALMENTE MÚLTIPLES VIEWS (HTML-ALTERNATIVO PARA CLIENTES
                    // SIN HTML + ATTACHMENTS...)
                    var document = new Document(ConfigurationManager.ConnectionStrings["EvolutionDbDoc_"].ToString())
                    {
                        MimeType = MediaTypeNames.Text.Html,
                        Subject = SendMail.Subject,
                        CreatedOn = DateTime.Now
                    };

                    // The modification time is set equal to the creation time. The content is the
                    // serialized MailMessage, and ContentLen is its byte count.
                    document.ModifiedOn = document.CreatedOn;
                    document.Content = new SerializableMailMessage(SendMail).GetByteArray();
                    document.ContentLen = document.Content.Length;

                    var concatTo = string.Empty;

                    foreach (var mailAddress in SendMail.To)
                    {
                        if (concatTo.Length == 0)
                        {
                            concatTo += mailAddress.Address;
                        }
                        else
                        {
                            concatTo = concatTo + ";" + mailAddress.Address;
                        }
                    }

                    // The stored properties record the creation date through
                    // SerializableMailMessage.GetDateString, the sender's address and the joined
                    // To list.
                    document.Properties = new Dictionary<string, string>
                    {
                        {"MessageId", "RLB"},
                        {"Date", SerializableMailMessage.GetDateString(document.CreatedOn)},
                        {"From", this.SendMail.From.Address},
                        {"To", concatTo}
                    };

                    // GUARDAMOS EL DOCUMENTO EN LA BBDD
                    document.Save();

                    // A CONTINUACIÓN CREAMOS EL CONTACTODOC INICIAL
                    var contactoDoc = new ContactoDoc(ConfigurationManager.ConnectionStrings["EvolutionDb_"].ToString());
                    var now = DateTime.Now;

                    // The contact row points to the saved document, the current transaction and
                    // the agent session. It is marked as an outgoing asynchronous e-mail and
                    // carries the message's From, To and Subject.
                    contactoDoc.Load(-1, document.IdDocument, document.Subject, Gestion.Transaccion.IdTransaccion, Gestion.Agente.Sesion.IdSesionAgente,
                    0, 0, 0, 0, 0, now, now, now, ETipoContacto.E_MAIL, ESentidoContacto.SALIENTE, ECanal.ASINCRONO,
                    false, this.SendMail.From.Address, concatTo, this.SendMail.Subject, 0, String.Empty);

                    // GUARDAMOS EL CONTACTOMAIL
                    contactoDoc.AltaContactoDoc();

                    // An IdContacto still at -1 after AltaContactoDoc counts as a failed save. The
                    // exception goes to the catch below, and Send returns false.
                    if (contactoDoc.IdContacto == -1)
                    {
                        throw new Exception(Localizer.GetString("CONTROL_CANT_UPDATE"));
                    }
                }

                // Disposing the MailMessage also disposes its attachments and views. Clearing the
                // session entry means the next draft starts empty.
                if (this.SendMail != null)

                {
                    this.SendMail.Dispose();
                }

                HttpContext.Current.Session["mailMessage"] = null;

                // CAMBIAMOS EL MENSAJE DE EN EL LABEL DE INFORMACIÓN
                MsgLabelText = string.Format(Localizer.GetString("CONTROL_CONNECT_OK"));
                ErrorLabelText = string.Empty;

                // SentOk makes OnPreRender hide the form, leaving only the success message.
                SentOk = true;

                if (!string.IsNullOrWhiteSpace(NavigateUrl))
                {
                    // Redirects only when NavigateUrl is set; otherwise the page stays, showing
                    // the success message.
                    Page.Response.Redirect(NavigateUrl);
                }

                return true;
            }
            catch (Exception ex)
            {
                this.SetError(ex.Message);
                return false;
            }
        }
        #endregion SEND

        #region INTERFACE

        public void Refresh()
        {
        }


        /// <summary>
        /// Método que carga en el editor la plantilla elegida
        /// </summary>
        /// <param name="item">Plantilla a cargar</param>
        public void TemplateLoad(string item)
        {
            // Like the template dropdown handler, this places the named template before the body,
            // but it does no .html conversion. A blank subject is filled from
            // ReplaceResourceNameTags(item).
            bodyEditor.SetCaption(Templates.GetResourceString(item) + bodyEditor.GetCaption());

            // COMPROBAMOS QUE LA SUBJECT ESTÄ VACÍA
            if (string.IsNullOrWhiteSpace(Headers.Subject.Text))
            {
                Headers.Subject.Text = ResourcesXX.ReplaceResourceNameTags(item);
            }
        }

        #endregion

        #region EVENTOS

        /// <summary>
        /// Raised by Cancel() so the host page can react to cancelling.
        /// </summary>
        public event EventHandler CancelInvoked;

        #endregion

        #region PROPIEDADES REFLEXIÓN DE ASP.NET

        /// <summary>
        /// The base override is routed through the explicit IStateManager implementation so that
        /// the combined array is unpacked in one place.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            ((IStateManager)this).LoadViewState(savedState);
            this.bodyEditor.SetCaption(this.Text);
        }

        #region Control State

        /// <summary>
        /// This flag backs IStateManager.IsTrackingViewState for the explicit implementation.
        /// </summary>
        private bool _IStateManager_Tracking;

        /// <summary>
        /// The array layout must match SaveViewState slot for slot: 0 base, 1 SmtpServer, 2 to 6
        /// From, To, CC, Bcc and Subject, 7 Templates, 8 server attachments, 9 Send button, 10
        /// Cancel button. A null slot, or a missing sub-object, is skipped.
        /// </summary>
        void IStateManager.LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                var state = (object[])savedState;

                if (state[0] != null)
                {
                    base.LoadViewState(state[0]);
                }

                if (state[1] != null && SmtpServer != null)
                {
                    ((IStateManager)SmtpServer).LoadViewState(state[1]);
                }

                if (state[2] != null && Headers != null && Headers.From != null)
                {
                    ((IStateManager)Headers.From).LoadViewState(state[2]);
                }

                if (state[3] != null && Headers != null && Headers.To != null)
                {
                    ((IStateManager)Headers.To).LoadViewState(state[3]);
                }

                if (state[4] != null && Headers != null && Headers.CC != null)
                {
                    ((IStateManager)Headers.CC).LoadViewState(state[4]);
                }

                if (state[5] != null && Headers != null && Headers.Bcc != null)
                {
                    ((IStateManager)Headers.Bcc).LoadViewState(state[5]);
                }

                if (state[6] != null && Headers != null && Headers.Subject != null)
                {
                    ((IStateManager)Headers.Subject).LoadViewState(state[6]);
                }

                if (state[7] != null && Templates != null)
                {
                    ((IStateManager)Templates).LoadViewState(state[7]);
                }

                if (state[8] != null && Attachments != null && Attachments.ServerAttachments != null)
                {
                    ((IStateManager)Attachments.ServerAttachments).LoadViewState(state[8]);
                }

                if (state[9] != null && SendButton != null && SendButton.buttonControl != null)
                {
                    ((IStateManager)SendButton).LoadViewState(state[9]);
                }

                if (state[10] != null && CancelButton != null && CancelButton.buttonControl != null)
                {
                    ((IStateManager)CancelButton).LoadViewState(state[10]);
                }
            }
        }

        /// <summary>
        /// Tracking is routed to the explicit implementation so the sub-objects start tracking
        /// together with this control.
        /// </summary>
        protected override void TrackViewState()
        {
            ((IStateManager)this).TrackViewState();
        }

        void IStateManager.TrackViewState()
        {
            // The flag is set before the base call so that IsTrackingViewState reports true while
            // the sub-objects begin tracking.
            _IStateManager_Tracking = true;
            base.TrackViewState();

            if (SmtpServer != null)
            {
                ((IStateManager)SmtpServer).TrackViewState();
            }

            if (Headers != null && Headers.From != null)
            {
                ((IStateManager)Headers.From).TrackViewState();
            }

            if (Headers != null && Headers.To != null)
            {
                ((IStateManager)Headers.To).TrackViewState();
            }

            if (Headers != null && Headers.CC != null)
            {
                ((IStateManager)Headers.CC).TrackViewState();
            }

            if (Headers != null && Headers.Bcc != null)
            {
                ((IStateManager)Headers.Bcc).TrackViewState();
            }

            if (Headers != null && Headers.Subject != null)
            {
                ((IStateManager)Headers.Subject).TrackViewState();
            }

            if (Templates != null)
            {
                ((IStateManager)Templates).TrackViewState();
            }

            if (Attachments != null && Attachments.ServerAttachments != null)
            {
                ((IStateManager)Attachments.ServerAttachments).TrackViewState();
            }

            if (SendButton != null && SendButton.buttonControl != null)
            {
                ((IStateManager)SendButton).TrackViewState();
            }

            if (CancelButton != null && CancelButton.buttonControl != null)
            {
                ((IStateManager)CancelButton).TrackViewState();
            }
        }

        /// <summary>
        /// The base override returns the combined array built by the explicit implementation.
        /// </summary>
        protected override object SaveViewState()
        {
            return ((IStateManager)this).SaveViewState();
        }

        object IStateManager.SaveViewState()
        {
            // The array always has eleven slots, and a missing sub-object saves null in its slot.
            // Any new sub-object needs a slot at the same index in both this method and
            // LoadViewState.
            return new object[]                                                                                 // AQUÍ SE GUARDAN LOS VALORES DE VIEWSTATE
               {
            	   base.SaveViewState(),
                    SmtpServer != null ? ((IStateManager)SmtpServer).SaveViewState() : null,
                    Headers != null && Headers.From != null ? ((IStateManager)Headers.From).SaveViewState() : null,
                    Headers != null && Headers.To != null ? ((IStateManager)Headers.To).SaveViewState() : null,
                    Headers != null && Headers.CC != null ? ((IStateManager)Headers.CC).SaveViewState() : null,
                    Headers != null && Headers.Bcc != null ? ((IStateManager)Headers.Bcc).SaveViewState() : null,
                    Headers != null && Headers.Subject != null ? ((IStateManager)Headers.Subject).SaveViewState() : null,
            	   Templates != null ? ((IStateManager)Templates).SaveViewState() : null,
                    this.Attachments != null && this.Attachments.ServerAttachments != null ? ((IStateManager)this.Attachments.ServerAttachments).SaveViewState() : null,
                    SendButton != null && SendButton.buttonControl != null ? ((IStateManager)SendButton).SaveViewState() : null,
                    CancelButton != null && CancelButton.buttonControl != null ? ((IStateManager)CancelButton).SaveViewState() : null
               };
        }

        /// <summary>
        /// This reports this control's own flag, set in the explicit TrackViewState.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            get { return _IStateManager_Tracking; }
        }

        #endregion

        #endregion
    }
}

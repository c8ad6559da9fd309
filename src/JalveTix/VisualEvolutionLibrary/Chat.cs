/*
 * Server control that shows an agent's web chat inside a page and talks to the chat service over
 * REST. CreateChildControls lays out the child controls in a fixed order inside the outer div.
 * That order is the error label, then a toolbar (logo, template label and dropdown, toolbar
 * button, hidden disconnected flag, save button), then the body frame, the message label, the
 * property list and the separator. OnPreRender loads the document of the transaction's initial
 * contact and builds a signed agent URL from its properties into the frame's HTML. When the alias
 * or base URL is missing it marks the chat disconnected and disables the toolbar instead. Choosing
 * a template stores a script and a content string in fields that the next prerender consumes once.
 * GetConversation, SaveConversation, Disconnect and SendMessage each reload the document and POST
 * to the service at its base URL.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CKEditor.NET;
using ZALTEVAN.Comun;
using JalveTix.EvolutionLibrary;
using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Base;
using RestSharp;
using Document = JalveTix.EvolutionLibrary.Models.Document;

#endregion

namespace JalveTix.VisualEvolutionLibrary {
    /// <summary>
    /// The layout panels and labels filled below (LogoPanel, ParametersPanel, BodyPanel,
    /// ErrorLabel, MsgLabel, BodyPanelSeparator) come from Base_Chat. Markup dropped from the
    /// toolbox starts with the save button hidden, templates visible, the txt extension and a
    /// templates folder under ~/Resources.
    /// </summary>
    [DisplayName("Chat")]
    [LocalizedDescription("ctlChat_Desc")]
    [ToolboxBitmap(typeof(Chat), "Resources.Images.ico-chat.bmp")]
    [Designer(typeof(ChatDesigner))]
    [ToolboxData("<{0}:Chat runat=\"server\" "
        + "SaveConversationButton-Visible=\"False\" "
        + "Templates-Visible=\"True\" Templates-Extensions=\"txt\" Templates-ResourcesUrl=\"~/Resources/Templates\">"
        + "</{0}:Chat>")]
    public class Chat: Base_Chat, IStateManager {

        #region Events

        #endregion

        #region Own Fields

        #region Controls

        /// <summary>
        /// Input del Editor
        /// </summary>
        private readonly HtmlGenericControl chatFrame = new
	        HtmlGenericControl(ResourceDecoder.DecodeString(-507864406))
	        { ID = ResourceDecoder.DecodeString(-507864740) };

        /// <summary>
        /// Lista de propiedades del documento
        /// </summary>
        private readonly EmailHeaderPanel propertyList = new EmailHeaderPanel();

        /// <summary>
        /// Etiqueta de las plantillas
        /// </summary>
        protected Label TemplatesLabel = new Label {Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507867747)) + ResourceDecoder.DecodeString(-507867732)};

        /// <summary>
        /// Boton de la barra de herramientas
        /// </summary>
        private HtmlGenericControl toolbarButton;

        /// <summary>
        /// Plantillas
        /// </summary>
        private ResourcesList templates;

        /// <summary>
        /// Boton de guardar conversacion
        /// </summary>
        private HcButton saveConversationButton;

        /// <summary>
        /// Indica si cliente y agente han abandonado la conversación
        /// </summary>
        private HiddenField disconnectedField = new
	        HiddenField()
	        { Value = ResourceDecoder.DecodeString(-507864760) };

        #endregion

        /// <summary>
        /// Script con la plantilla seleccionada pendiente de registrar
        /// </summary>
        private string templateScript = string.Empty;

        /// <summary>
        /// Plantilla seleccionada que se pasa en la URL del chat
        /// </summary>
        private string templateContent = string.Empty;

        /// <summary>
        /// Set only by the explicit IStateManager.TrackViewState and read only by
        /// IStateManager.IsTrackingViewState; the protected TrackViewState override leaves it
        /// false.
        /// </summary>
        private bool isTrackingViewState;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Chat()
            : base()
        {
            // Tracking starts right after construction, so values assigned later, for example from
            // page markup, are recorded in the list's view state and saved in slot 1 by
            // SaveViewState.
            Templates = new ResourcesList(ResourceDecoder.DecodeString(-507868134), I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507868150)))
                {
                    // Extensions is not set here; outside design mode ConfigureTemplates assigns
                    // it on every CreateChildControls, replacing any value that came from markup.
                    ResourcesUrl = ResourceDecoder.DecodeString(-507867967),
                    resourceDropDown = { Width = 150 }
                };
            ((IStateManager) (this.Templates)).TrackViewState();

            // The same resource string passed here as the button's first argument is reused as the
            // value of the first two attributes set on buttonControl in CreateChildControls.
            SaveConversationButton = new HcButton(ResourceDecoder.DecodeString(-507864708), I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507864815)), true);
            ((IStateManager) (this.SaveConversationButton)).TrackViewState();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Clave de Identificacion del Tag
        /// </summary>
        protected override HtmlTextWriterTag TagKey {
            // The outer element is a div, so the styles written to this.Style in
            // CreateChildControls land on that div.
            get {
                return
                    HtmlTextWriterTag.Div;
            }
        }

        /// <summary>
        /// Resources
        /// </summary>
        [Browsable(true)]
        [LocalizedDescription("ctlBase_Editor_Templates_Desc")]
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public ResourcesList Templates {
            // Field-backed with no lazy creation; the constructor supplies the instance, and the
            // null checks in the view-state methods cover a setter that assigns null.
            get {
                return
                    this.templates;
            }
            set {
                this.templates = value;
            }
        }

        /// <summary>
        /// SaveConversationButton
        /// </summary>
        [LocalizedDescription("ctlBase_Editor_SaveConversation_Desc")]
        [Category("Evolution")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public HcButton SaveConversationButton {
            // Field-backed like Templates; the button's own view state travels in slot 2 of this
            // control's state array.
            get {
                return
                    this.saveConversationButton;
            }
            set {
                this.saveConversationButton = value;
            }
        }

        /// <summary>
        /// Coleccion de Controles del objeto
        /// </summary>
        public override ControlCollection Controls {
            get {
                // Any read of Controls builds the children first, so code outside the control
                // never sees the collection before CreateChildControls has filled it.
                EnsureChildControls();
                return
                    base.Controls;
            }
        }

        /// <summary>
        /// Indica si se ha producido una desconexión del chat (se ha enviado algún mensaje /exit desde alguna de las partes).
        /// </summary>
        [Browsable(false)]
        public bool ChatDisconnected {
            get {
                // The flag lives in a hidden field, not in view state, so client script (it
                // receives the field's ClientID in RegisterInitScript) can change it and the next
                // postback reads it. Convert.ToBoolean accepts "True"/"False" in any case and
                // throws FormatException on other text; the setter always writes "True" or
                // "False".
                return
                    System.Convert.ToBoolean(this.disconnectedField.Value);
            }
            set {
                this.disconnectedField.Value = value.ToString();
            }
        }

        /// <summary>
        /// Muestra las propiedades del documento
        /// </summary>
        [DisplayName("Show Properties"), Browsable(true)]
        [Category("Evolution")]
        [DefaultValue(false)]
        public bool ShowProperties {
            get {
                // Absent from view state means false; when true, design mode shows two sample
                // pairs and run time copies every document property into the list.
                return
                    this.ViewState[ResourceDecoder.DecodeString(-507864773)] != null ? (bool)(this.ViewState[ResourceDecoder.DecodeString(-507864773)]) : false;
            }
            set {
                this.ViewState[ResourceDecoder.DecodeString(-507864773)] = value;
            }
        }

        /// <summary>
        /// Permite contenido multimedia en el chat
        /// </summary>
        [Category("Evolution")]
        [DisplayName("Allow Multimedia"), Browsable(true)]
        [DefaultValue(true)]
        public bool Multimedia {
            get {
                // Absent means true; when true OnPreRender appends an extra fragment to the agent
                // query string after the hash has been computed, so it is not covered by the hash.
                return
                    this.ViewState[ResourceDecoder.DecodeString(-507864624)] != null ? (bool)(this.ViewState[ResourceDecoder.DecodeString(-507864624)]) : true;
            }
            set {
                this.ViewState[ResourceDecoder.DecodeString(-507864624)] = value;
            }
        }

        /// <summary>
        /// URL privada del chat web.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [Description("WebChatPrivateURL.")]
        public string WebChatPrivateURL {
            get {
                try {
                    // If the stored value is not a string the cast throws and the getter falls
                    // back to empty, which OnPreRender treats as no override.
                    return
                        (string)(this.ViewState[ResourceDecoder.DecodeString(-507864639)] ?? string.Empty);
                }
                catch(Exception) {
                    return
                        string.Empty;
                }
            }
            set {
                // Precondition: value must not be null, because ToString is called on it.
                this.ViewState[ResourceDecoder.DecodeString(-507864639)] = value.ToString();
            }
        }

        [Category("Layout")]
        [DefaultValue(0)]
        [LocalizedDescription("ctlDatosCliente_LabelGroup_RepeatColumns")]
        public virtual int RepeatColumns {
            get {
                // Absent means 0; passed to the property list's SetRepeatColumns on each
                // CreateChildControls.
                object obj = this.ViewState[ResourceDecoder.DecodeString(-507864320)];
                if(obj != null) {
                    return (int)obj;
                }
                return 0;
            }
            set {
                // Negative counts are rejected before anything is stored, so view state only ever
                // holds 0 or more.
                if(value < 0) {
                    throw new ArgumentOutOfRangeException(ResourceDecoder.DecodeString(-507868340));
                }
                this.ViewState[ResourceDecoder.DecodeString(-507864320)] = value;
            }
        }

        [Category("Layout")]
        [DefaultValue(1)]
        [Description("Item_RepeatDirection")]
        public virtual RepeatDirection RepeatDirection {
            get {
                // Absent means Vertical, which matches the DefaultValue(1) attribute since
                // Horizontal is 0 and Vertical is 1 in RepeatDirection.
                object obj = this.ViewState[ResourceDecoder.DecodeString(-507864260)];
                if(obj != null) {
                    return (RepeatDirection)obj;
                }
                return RepeatDirection.Vertical;
            }
            set {
                // Only Horizontal and Vertical are accepted.
                if(value < RepeatDirection.Horizontal ||
                    value > RepeatDirection.Vertical)
                {
                    throw new ArgumentOutOfRangeException(ResourceDecoder.DecodeString(-507868340));
                }
                this.ViewState[ResourceDecoder.DecodeString(-507864260)] = value;
            }
        }

        [Category("Layout")]
        [Description("Item_RepeatDirection")]
        [DefaultValue(0)]
        public virtual RepeatLayout RepeatLayout {
            get {
                // Absent means Table, the value 0 named in DefaultValue(0).
                object obj = this.ViewState[ResourceDecoder.DecodeString(-507864583)];
                if(obj != null) {
                    return (RepeatLayout)obj;
                }
                return RepeatLayout.Table;
            }
            set {
                // Only Table to OrderedList are accepted.
                if(value < RepeatLayout.Table ||
                    value > RepeatLayout.OrderedList)
                {
                    throw new ArgumentOutOfRangeException(ResourceDecoder.DecodeString(-507868340));
                }
                this.ViewState[ResourceDecoder.DecodeString(-507864583)] = value;
            }
        }

        [Category("Layout")]
        [Localizable(true)]
        [DefaultValue(-1)]
        [Description("The padding between each item.")]
        public virtual int CellPadding {
            get {
                // Returns -1 without touching ControlStyle when the style has not been created,
                // because reading ControlStyle creates it; the setter does read it and so always
                // creates the style.
                if(!(this.propertyList.ControlStyleCreated &&
                      this.propertyList.ControlStyle != null)) {
                    return -1;
                }
                return ((TableStyle)(this.propertyList.ControlStyle)).CellPadding;
            }
            set {
                ((TableStyle)(this.propertyList.ControlStyle)).CellPadding = value;
            }
        }

        [Category("Layout")]
        [DefaultValue(-1)]
        [Localizable(true)]
        [Description("The spacing between each item.")]
        public virtual int CellSpacing {
            get {
                // Unlike CellPadding, only ControlStyleCreated is checked; once created,
                // ControlStyle is read and cast to TableStyle.
                if(!this.propertyList.ControlStyleCreated) {
                    return -1;
                }
                return ((TableStyle)(this.propertyList.ControlStyle)).CellSpacing;
            }
            set {
                ((TableStyle)(this.propertyList.ControlStyle)).CellSpacing = value;
            }
        }

        #endregion

        #region Own Methods

        #region Control Style

        /// <summary>
        /// CustomControl Rendered
        /// </summary>
        protected override void CreateChildControls() {
            #region Custom

            // Design mode applies the styles and texts of SetValues here and uses the default logo
            // resource; template extensions, the selection handler and the channel-based logo are
            // only set up at run time.
            if(this.DesignMode) {
                this.SetValues();
                this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507864674));
            }
            else {
                // RegisterEvents subscribes the selection handler once per control instance, since
                // CreateChildControls runs once per request.
                this.ConfigureTemplates();
                this.RegisterEvents();
                // The channel of the originating contact chooses which embedded resource the logo
                // panel points to; any other channel uses the same resource as design mode.
                if(EvolutionLibrary.EvoAPI.Transaction.OriginatingContact.Channel == 7) {
                    this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865024));
                }
                else if(EvolutionLibrary.EvoAPI.Transaction.OriginatingContact.Channel == 8) {
                    this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865025));
                } else if (EvolutionLibrary.EvoAPI.Transaction.OriginatingContact.Channel == 9) {
                    this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507864851));
                }
		        else if (EvolutionLibrary.EvoAPI.Transaction.OriginatingContact.Channel == 10) {
			        this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865261));
		        }
		        else {
                    // Any channel other than 7, 8, 9 or 10 uses the resource that design mode
                    // uses.
                    this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507864684)] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507864674));                
		        }
            }

            #endregion

            #region Container Panels

            // Controls are added in render order from here: error label, parameters panel, body
            // panel, message label, property list, separator.
            this.Style[ResourceDecoder.DecodeString(-507865333)] = ResourceDecoder.DecodeString(-507865287);

            #region ErrorLabel

            this.Controls.Add(this.ErrorLabel);

            #endregion

            #region Toolbar

            this.LogoPanel.Attributes[ResourceDecoder.DecodeString(-507865132)] = ResourceDecoder.DecodeString(-507865128);
            this.LogoPanel.Style[ResourceDecoder.DecodeString(-507865149)] = ResourceDecoder.DecodeString(-507865097);
            this.LogoPanel.Style[ResourceDecoder.DecodeString(-507865093)] = ResourceDecoder.DecodeString(-507865194);
            this.LogoPanel.Style[ResourceDecoder.DecodeString(-507865192)] = ResourceDecoder.DecodeString(-507865194);
            // Inside ParametersPanel the order is logo, templates label, templates dropdown,
            // toolbar button, hidden disconnected field, save button.
            this.ParametersPanel.Controls.Add(this.LogoPanel);
            #region Templates

            // A label set on Templates replaces the localized default text; SetValues applies the
            // same rule again on every prerender.
            if(Templates.Label != String.Empty & Templates.Label != null) {
                TemplatesLabel.Text = Templates.Label;
            }

            this.TemplatesLabel.Style[ResourceDecoder.DecodeString(-507865163)] = ResourceDecoder.DecodeString(-507865177);
            this.ParametersPanel.Controls.Add(this.TemplatesLabel);
            this.Templates.SetDefaultText(ResourceDecoder.DecodeString(-507865175));
            // Only the dropdown inside Templates is placed in the page; the ResourcesList object
            // itself is not added as a child.
            this.ParametersPanel.Controls.Add(this.Templates.resourceDropDown);
                
            #endregion

	        // toolbarButton is assigned only here, yet OnPreRender and RegisterInitScript read it;
	        // ASP.NET ensures child controls are created before OnPreRender runs, which keeps
	        // those reads non-null.
	        this.toolbarButton =
		        new HtmlGenericControl(ResourceDecoder.DecodeString(-507865533));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865481), ResourceDecoder.DecodeString(-507865480));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865577), ResourceDecoder.DecodeString(-507865480));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865574), ResourceDecoder.DecodeString(-507865587));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507868340), I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865550)));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865378), I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865406)));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865367), ResourceDecoder.DecodeString(-507865441));
	        this.toolbarButton.Attributes.Add(ResourceDecoder.DecodeString(-507865422), ResourceDecoder.DecodeString(-507865439));
            this.ParametersPanel.Controls.Add(this.toolbarButton);
            // The hidden field sits inside ParametersPanel so it is posted with the form and
            // ChatDisconnected survives round trips.
            this.ParametersPanel.Controls.Add(this.disconnectedField);

            #region SaveConversationButton

            // The save button gets the same attribute keys as the toolbar button, with its own
            // identifier, tooltip texts and one differing value.
            this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865481), ResourceDecoder.DecodeString(-507864708));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865577), ResourceDecoder.DecodeString(-507864708));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865574), ResourceDecoder.DecodeString(-507865587));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507868340), I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507864815)));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865378),
		        I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865429)));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865367), ResourceDecoder.DecodeString(-507865736));
	        this.SaveConversationButton.buttonControl.Attributes.Add(ResourceDecoder.DecodeString(-507865422), ResourceDecoder.DecodeString(-507865439));
            // As with Templates, only the inner buttonControl is added; the HcButton wrapper stays
            // outside the control tree.
            this.ParametersPanel.Controls.Add(this.SaveConversationButton.buttonControl);

            #endregion
            this.ParametersPanel.Style[ResourceDecoder.DecodeString(-507865839)] = ResourceDecoder.DecodeString(-507865177);
	        this.ParametersPanel.Attributes.Add(ResourceDecoder.DecodeString(-507865577), ResourceDecoder.DecodeString(-507865853));
            this.Controls.Add(this.ParametersPanel);

            #endregion

            #region Body

	        this.chatFrame.Style[ResourceDecoder.DecodeString(-507865798)] = ResourceDecoder.DecodeString(-507868075);
            // This placeholder markup embeds the ClientID twice; OnPreRender replaces it with a
            // version that carries the agent URL, or with the disconnected message.
            this.chatFrame.InnerHtml = ResourceDecoder.DecodeString(-507865809) + this.ClientID + ResourceDecoder.DecodeString(-507865660) + this.ClientID + ResourceDecoder.DecodeString(-507865604);
            this.BodyPanel.Controls.Add(this.chatFrame);
            this.BodyPanel.Style[ResourceDecoder.DecodeString(-507866039)] = ResourceDecoder.DecodeString(-507865177);
            this.BodyPanel.Style[ResourceDecoder.DecodeString(-507865985)] = ResourceDecoder.DecodeString(-507866008);
            this.Controls.Add(this.BodyPanel);

            #endregion

            #region MsgLabel

            this.MsgLabel.Style[ResourceDecoder.DecodeString(-507865163)] = ResourceDecoder.DecodeString(-507865177);
            this.MsgLabel.Style[ResourceDecoder.DecodeString(-507866084)] = ResourceDecoder.DecodeString(-507866099);
	        this.MsgLabel.Style[ResourceDecoder.DecodeString(-507865149)] = ResourceDecoder.DecodeString(-507866057);
            this.Controls.Add(this.MsgLabel);

            #endregion

            // Clearing first keeps sample or document items from an earlier build out of the list;
            // at run time the items are added later, in OnPreRender.
            this.propertyList.Items.Clear();
	        this.propertyList.Style[HtmlTextWriterStyle.Width] = ResourceDecoder.DecodeString(-507866054);
	        this.propertyList.Style[ResourceDecoder.DecodeString(-507865163)] = ResourceDecoder.DecodeString(-507866068);
	        // The three repeat settings are copied from this control's view state each time the
	        // children are built.
	        this.propertyList.SetRepeatColumns(this.RepeatColumns);
	        this.propertyList.SetRepeatDirection(this.RepeatDirection);
	        this.propertyList.SetRepeatLayout(this.RepeatLayout);
            if(this.DesignMode) {
                if(ShowProperties) {
                    this.propertyList.Items.Add(new KeyValuePair<string, string>(ResourceDecoder.DecodeString(-507865897), ResourceDecoder.DecodeString(-507865920)));
                    this.propertyList.Items.Add(new KeyValuePair<string, string>(ResourceDecoder.DecodeString(-507865867), ResourceDecoder.DecodeString(-507865882)));
                }
            }
            this.Controls.Add(this.propertyList);

	        // This second write on the outer div's style uses a different key from the one set at
	        // the start of the method.
	        this.Style[ResourceDecoder.DecodeString(-507865985)] = ResourceDecoder.DecodeString(-507865877);

            #region BodyPanelSeparator

            this.Controls.Add(this.BodyPanelSeparator);

            #endregion

            #endregion
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            // showError only becomes true in the branch where the alias or base URL is missing, so
            // a load failure alone never reaches the frame.
            var showError = false;
            var errorMessage = string.Empty;
            // Reapplied on every request because the style merge and localized texts are not kept
            // between requests.
            SetValues();
            Document doc = Transaccion.ContactoInicial.Document;
            try {
                // A failed load is caught and processing continues with whatever the document
                // holds, including its IdDocument and Properties.
                doc.Load(false);
            }
            catch(Exception ex) {
                errorMessage = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
            }

            /*Importacion de Scripts Necesarios*/
            this.RegisterScript(ResourceDecoder.DecodeString(-507865934));

            /*AddHotEvent*/
            this.RegisterScript(ResourceDecoder.DecodeString(-507866266));
            // Called before the URL is built and regardless of IdDocument; it injects
            // templateScript, set by the selection handler during postback events, which run
            // before prerender, and then clears it.
            this.RegisterInitScript(doc.IdDocument);

            // An IdDocument of -1 skips URL building entirely, leaving the frame with its
            // placeholder unless the chat is already marked disconnected.
            if(doc.IdDocument != -1) {
                // Missing or whitespace visualization name falls back to a fixed resource string;
                // alias and base URL fall back to null instead, and null sends the code into the
                // error branch.
                var visualizationName = doc.Properties.ContainsKey(ResourceDecoder.DecodeString(-507866323))
                    && !string.IsNullOrWhiteSpace(doc.Properties[ResourceDecoder.DecodeString(-507866323)])
                        ? doc.Properties[ResourceDecoder.DecodeString(-507866323)]
                        : ResourceDecoder.DecodeString(-507866159);

                var aliasName = doc.Properties.ContainsKey(ResourceDecoder.DecodeString(-507866169))
                    && !string.IsNullOrWhiteSpace(doc.Properties[ResourceDecoder.DecodeString(-507866169)])
                        ? doc.Properties[ResourceDecoder.DecodeString(-507866169)]
                        : null;

                var chatBaseUrl = doc.Properties.ContainsKey(ResourceDecoder.DecodeString(-507866124))
                    && !string.IsNullOrWhiteSpace(doc.Properties[ResourceDecoder.DecodeString(-507866124)])
                        ? doc.Properties[ResourceDecoder.DecodeString(-507866124)].TrimEnd('/')
                        : null;

                ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866117) + chatBaseUrl);

                // Precedence is this control's WebChatPrivateURL, then AgentApp.WebChatPrivateUrl,
                // then the document value; because the override happens before the null check, a
                // private URL lets the chat open even when the document has no base-URL property.
                if(!String.IsNullOrEmpty(WebChatPrivateURL)) {
                    chatBaseUrl = WebChatPrivateURL;
                    ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866227) + chatBaseUrl);
                }
                else if(!String.IsNullOrEmpty(AgentApp.WebChatPrivateUrl)) {
                    chatBaseUrl = AgentApp.WebChatPrivateUrl;
                    ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866508) + chatBaseUrl);
                }

                var idTransaccion = Transaccion.IdTransaccion;
                var idDocumento = doc.IdDocument;

                // Both alias and base URL are required; a visualization name is always present
                // because of its fallback.
                if(aliasName != null && chatBaseUrl != null) {
                    // The hash input uses the same format string and the same seven values as the
                    // query string, but unescaped; GetMD5's result loses its first two characters
                    // before use.
                    var md5 = string.Format(ResourceDecoder.DecodeString(-507866623),
                                         visualizationName,
                                         Agente.Nombre + ResourceDecoder.DecodeString(-507866373) + Agente.Apellido1,
                                         Agente.IdAgente,
                                         aliasName,
                                         templateContent,
                                         idTransaccion,
                                         idDocumento).GetMD5().Substring(2);

                    // Names, alias and template content are escaped with Uri.EscapeDataString, so
                    // spaces or ampersands in them cannot split the query; the numeric IDs are
                    // inserted as they are.
                    string queryString =
                        string.Format(ResourceDecoder.DecodeString(-507866623),
                                                   Uri.EscapeDataString(visualizationName),
                                                   Uri.EscapeDataString(Agente.Nombre + ResourceDecoder.DecodeString(-507866373) + Agente.Apellido1),
                                                   Agente.IdAgente,
                                                   Uri.EscapeDataString(aliasName),
                                                   Uri.EscapeDataString(templateContent),
                                                   idTransaccion,
                                                   idDocumento);

                    if(Multimedia) queryString += ResourceDecoder.DecodeString(-507866397);

                    // Agent URL is assembled from base URL, query string and hash through one
                    // format string.
                    var urlAgente = string.Format(ResourceDecoder.DecodeString(-507866470), chatBaseUrl, queryString, md5);

                    if((doc.Properties.ContainsKey(ResourceDecoder.DecodeString(-507866458)))) {
                        var visualizationUrl = doc.Properties[ResourceDecoder.DecodeString(-507866458)];
                        var vUrl = new Uri(HttpContext.Current.Request.Url, visualizationUrl);
                        urlAgente = string.Format(ResourceDecoder.DecodeString(-507866453), vUrl.ToString(), queryString, md5);
                    }
                    ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866814) + urlAgente);

                    // templateContent is cleared once it has gone into a URL, so a chosen template
                    // is sent only once.
                    this.templateContent = string.Empty;
	                // HtmlAttributeEncode keeps quotes and ampersands in the URL from ending the
	                // attribute it is written into.
	                this.chatFrame.InnerHtml =
		                string.Format(ResourceDecoder.DecodeString(-507865809) + this.ClientID + ResourceDecoder.DecodeString(-507865660) + this.ClientID + ResourceDecoder.DecodeString(-507866753),
			                HttpUtility.HtmlAttributeEncode(urlAgente));

                }else {
                    showError = true;
                    // Null values such as a missing alias format as empty text; each value is
                    // HTML-encoded because the message is later concatenated into the frame's
                    // inner HTML.
                    errorMessage = string.Format(I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507866671)) + ResourceDecoder.DecodeString(-507866651),
                        HttpUtility.HtmlEncode(visualizationName),
                        HttpUtility.HtmlEncode(aliasName),
                        HttpUtility.HtmlEncode(chatBaseUrl));

                    // Marking the chat disconnected makes the block below disable the toolbar and
                    // replace the frame content.
                    ChatDisconnected = true;
                }
            }

            if(ShowProperties) {
                // Every document property is copied, in dictionary enumeration order.
                foreach(KeyValuePair<string, string> item in doc.Properties) {
                    this.propertyList.Items.Add(new KeyValuePair<string, string>(item.Key, item.Value));
                }
            }

            this.Templates.RefreshList();
            // The disconnected state disables dropdown and buttons and overwrites the frame
            // entirely, dropping any URL written above; the error text is appended only when the
            // alias or base URL was missing.
            if(ChatDisconnected) {
                Templates.resourceDropDown.Enabled = false;
                SaveConversationButton.buttonControl.Enabled = false;
                SaveConversationButton.buttonControl.Style[ResourceDecoder.DecodeString(-507866697)] = ResourceDecoder.DecodeString(-507866693);
                this.toolbarButton.Disabled = true;
                this.toolbarButton.Style[ResourceDecoder.DecodeString(-507866697)] = ResourceDecoder.DecodeString(-507866693);
                chatFrame.InnerHtml = ResourceDecoder.DecodeString(-507866711);

                if(showError) {
                    this.chatFrame.InnerHtml += ResourceDecoder.DecodeString(-507867096) + errorMessage + ResourceDecoder.DecodeString(-507866882);

                }
                this.chatFrame.InnerHtml += ResourceDecoder.DecodeString(-507866902)+ I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507866977)) + ResourceDecoder.DecodeString(-507866946);
            } else {
                // Explicit re-enabling covers a flag that was true on an earlier request and has
                // since been set back to false.
                Templates.resourceDropDown.Enabled = true;
                SaveConversationButton.buttonControl.Enabled = true;
                SaveConversationButton.buttonControl.Style[ResourceDecoder.DecodeString(-507866697)] = ResourceDecoder.DecodeString(-507866973);
                this.toolbarButton.Disabled = false;
                this.toolbarButton.Style[ResourceDecoder.DecodeString(-507866697)] = ResourceDecoder.DecodeString(-507866973);
            }
            
            // The base prerender runs last, after all child state for this request has been set.
            base.OnPreRender(e);
        }

        /// <summary>
        /// SetValues
        /// </summary>
        protected void SetValues() {
            // Merges the configured panel styles into the panels' own styles; called from
            // design-mode CreateChildControls and from every OnPreRender.
            this.ParametersPanel.ControlStyle.MergeWith(ParametersPanelStyle);
            this.BodyPanel.ControlStyle.MergeWith(BodyPanelStyle);

            /* Templates*/
            this.Templates.NoResourcesAvailableText = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507868011));
            this.Templates.SelectResourceText = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507867980));

            if(string.IsNullOrEmpty(this.Templates.Label)) {
                TemplatesLabel.Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507867747)) + ResourceDecoder.DecodeString(-507867732);
            }
            else {
                this.TemplatesLabel.Text = this.Templates.Label;
            }
	        
			// The label follows the visibility of Templates, so hiding the templates hides their
			// caption too.
			this.TemplatesLabel.Visible = this.Templates.Visible;
        }

        #endregion

        #region Events

        /// <summary>
        /// Asocia los eventos de las plantillas
        /// </summary>
        private void RegisterEvents() {
            // The handler runs during postback event processing, before OnPreRender, which is what
            // lets it hand templateScript and templateContent to that phase.
            this.Templates.SelectedIndexChanged += this.ListaRecursos_SelectedIndexChanged;
        }

        #endregion

        #region Methods Web Api

        /// <summary>
        /// Gets the conversation between a client and an agent.
        /// </summary>
        public string GetConversation() {
            // GetConversation, SaveConversation, Disconnect and SendMessage share one pattern:
            // reload the document, read alias and base URL by indexer, show any failure in
            // ErrorLabel, and stop early when no alias was read.
            string alias = string.Empty;
            string url = string.Empty;

            Document doc = Transaccion.ContactoInicial.Document;
            try {
                doc.Load(false);
                // The indexer throws when a key is absent; the alias is read first, so a missing
                // base-URL key leaves the alias set and url empty.
                alias = doc.Properties[ResourceDecoder.DecodeString(-507866169)];
                url = doc.Properties[ResourceDecoder.DecodeString(-507866124)];
            }
            catch(Exception ex) {
                this.ErrorLabel.Visible = true;
                this.ErrorLabel.Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
            }

            if(string.IsNullOrEmpty(alias)) {
                // No alias gives an empty string, which callers cannot tell apart from an empty
                // conversation.
                return string.Empty;
            }

            RestClient client;
            try {
                // A base address that is not a URL ends the call with its failure result, as an
                // unreachable server does.
                client = new RestClient(string.Format(ResourceDecoder.DecodeString(-507859119), url.TrimEnd('/')));
            }
            catch(UriFormatException ex) {
                return ex.Message;
            }
            // The alias is wrapped between fixed strings to form the request body; RootElement
            // tells RestSharp which element of the response to deserialize.
            RestRequest request = new RestRequest(ResourceDecoder.DecodeString(-507859126), Method.POST);
            request.AddParameter(ResourceDecoder.DecodeString(-507859104), ResourceDecoder.DecodeString(-507859169) + alias + ResourceDecoder.DecodeString(-507859147), ParameterType.RequestBody);
            request.RootElement = ResourceDecoder.DecodeString(-507859138);
            IRestResponse<StringResult> result = client.Execute<StringResult>(request);

            // Data is null when the call or deserialization fails, and then the transport's error
            // text is returned in place of the conversation.
            return result.Data != null ? result.Data.Value : result.ErrorMessage;
		}

        /// <summary>
        /// Saves a conversation to the history.
        /// </summary>
        public bool SaveConversation() {
            // False covers every failure: no alias, a malformed base URL, a failed call, or the
            // service answering false.
            string alias = string.Empty;
            string url = string.Empty;

            Document doc = Transaccion.ContactoInicial.Document;
            try {
                doc.Load(false);
                alias = doc.Properties[ResourceDecoder.DecodeString(-507866169)];
                url = doc.Properties[ResourceDecoder.DecodeString(-507866124)];
            }
            catch(Exception ex) {
                this.ErrorLabel.Visible = true;
                this.ErrorLabel.Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
            }

            if(string.IsNullOrEmpty(alias)) {
                return false;
            }

            RestClient client;
            try {
                client = new RestClient(string.Format(ResourceDecoder.DecodeString(-507859119), url.TrimEnd('/')));
            }
            catch(UriFormatException) {
                return false;
            }
            var request = new RestRequest(ResourceDecoder.DecodeString(-507859162), Method.POST);
            // The body carries the alias and the document's IdDocument between fixed strings.
            request.AddParameter(ResourceDecoder.DecodeString(-507859104), ResourceDecoder.DecodeString(-507859169) + alias + ResourceDecoder.DecodeString(-507858979) + doc.IdDocument.ToString() + ResourceDecoder.DecodeString(-507859147), ParameterType.RequestBody);
            request.RootElement = ResourceDecoder.DecodeString(-507859138);

            IRestResponse<BoolResult> result = client.Execute<BoolResult>(request);
            return result.Data != null && result.Data.Value;
		}

        /// <summary>
        /// Disconnects a conversation from the agent.
        /// </summary>
        public bool Disconnect() {
            string alias = string.Empty;
            string url = string.Empty;

            Document doc = Transaccion.ContactoInicial.Document;
            try {
                doc.Load(false);
                alias = doc.Properties[ResourceDecoder.DecodeString(-507866169)];
                url = doc.Properties[ResourceDecoder.DecodeString(-507866124)];
            }
            catch(Exception ex) {
                this.ErrorLabel.Visible = true;
                this.ErrorLabel.Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
            }

            if(string.IsNullOrEmpty(alias)) {
                return false;
            }

            // The flag is set before the service is called, so the next render shows the chat as
            // disconnected even if the call below fails.
            ChatDisconnected = true;

            RestClient client;
            try {
                client = new RestClient(string.Format(ResourceDecoder.DecodeString(-507859119), url.TrimEnd('/')));
            }
            catch(UriFormatException) {
                return false;
            }
            var request = new RestRequest(ResourceDecoder.DecodeString(-507858955), Method.POST);
            // The body carries the alias and the agent's IdAgente.
            request.AddParameter(ResourceDecoder.DecodeString(-507859104), ResourceDecoder.DecodeString(-507859169) + alias + ResourceDecoder.DecodeString(-507858970) + Agente.IdAgente.ToString() + ResourceDecoder.DecodeString(-507859147), ParameterType.RequestBody);
            request.RootElement = ResourceDecoder.DecodeString(-507859138);

            IRestResponse<BoolResult> result = client.Execute<BoolResult>(request);
            return result.Data != null && result.Data.Value;
        }

        /// <summary>
        /// Sends a message from the agent to the conversation.
        /// </summary>
        public bool SendMessage(string message) {
            string alias = string.Empty;
            string url = string.Empty;

            // Get Conversation information.
            Document doc = Transaccion.ContactoInicial.Document;
            try {
                doc.Load(false);
                alias = doc.Properties[ResourceDecoder.DecodeString(-507866169)];
                url = doc.Properties[ResourceDecoder.DecodeString(-507866124)];
            }
            catch(Exception ex) {
                this.ErrorLabel.Visible = true;
                this.ErrorLabel.Text = I18n.Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
            }

            if(string.IsNullOrEmpty(alias)) {
                return false;
            }

            RestClient client;
            try {
                client = new RestClient(string.Format(ResourceDecoder.DecodeString(-507859119), url.TrimEnd('/')));
            }
            catch(UriFormatException) {
                return false;
            }
            var request = new RestRequest(ResourceDecoder.DecodeString(-507859054), Method.POST);
            // Only the message text is HTML-encoded before being placed in the body after the
            // alias and agent ID.
            request.AddParameter(ResourceDecoder.DecodeString(-507859104), ResourceDecoder.DecodeString(-507859169) + alias + ResourceDecoder.DecodeString(-507858970) + Agente.IdAgente.ToString() + ResourceDecoder.DecodeString(-507859057) + HttpUtility.HtmlEncode(message) + ResourceDecoder.DecodeString(-507859147), ParameterType.RequestBody);
            request.RootElement = ResourceDecoder.DecodeString(-507859138);

            IRestResponse<BoolResult> result = client.Execute<BoolResult>(request);
            return result.Data != null && result.Data.Value;
        }

        #endregion

        /// <summary>
        /// ListaRecursosSelectedIndexChanged
        /// </summary>
        protected void ListaRecursos_SelectedIndexChanged(object sender, EventArgs e) {
            // The selected template text is read twice with the same substring replacement: once
            // into templateScript for RegisterInitScript and once into templateContent for the
            // agent URL.
            StringBuilder script = new StringBuilder();
	        script.AppendFormat(ResourceDecoder.DecodeString(-507859036),
		        this.Templates.GetSelectedResourceString().Replace(ResourceDecoder.DecodeString(-507859418), ResourceDecoder.DecodeString(-507859409)));

            this.templateScript = script.ToString();
            templateContent = string.Format(ResourceDecoder.DecodeString(-507859248), this.Templates.GetSelectedResourceString().Replace(ResourceDecoder.DecodeString(-507859418), ResourceDecoder.DecodeString(-507859409)));

            ((DropDownList) (sender)).SelectedIndex = 0;
        }

        /// <summary>
        /// Configura las extensiones de las plantillas
        /// </summary>
        internal void ConfigureTemplates() {
            // Replaces whatever Extensions was set in markup; runs on each run-time
            // CreateChildControls.
            Templates.Extensions = ResourceDecoder.DecodeString(-507859238);
        }

        /// <summary>
        /// Registra Script Js en Pagina
        /// </summary>
        /// <param name="scriptName"></param>
        private void RegisterScript(string scriptName) {
            // Registration is keyed by the script name, so registering the same script twice in
            // one request adds a single include.
            string scriptUrl = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), scriptName);
            this.Page.ClientScript.RegisterClientScriptInclude(scriptName, scriptUrl);
        }

        /// <summary>
        /// Registra el script de inicializacion del chat
        /// </summary>
        private void RegisterInitScript(long id) {
            // The concatenated strings form the format string and templateScript fills its
            // placeholder, so literal braces in those strings must appear doubled; the client IDs
            // of the hidden field, toolbar button, save button and dropdown all need the children
            // to exist.
            var js = new StringBuilder();
            js.AppendFormat(ResourceDecoder.DecodeString(-507859252) + this.ClientID + ResourceDecoder.DecodeString(-507859631) + this.ClientID + ResourceDecoder.DecodeString(-507859516)
                            + this.ClientID + ResourceDecoder.DecodeString(-507859889) + id.ToString() + ResourceDecoder.DecodeString(-507859951) + this.ClientID +
                            ResourceDecoder.DecodeString(-507859741)
	                            + this.disconnectedField.ClientID + ResourceDecoder.DecodeString(-507859798) + this.toolbarButton.ClientID + ResourceDecoder.DecodeString(-507860147)
	                            + this.SaveConversationButton.buttonControl.ClientID + ResourceDecoder.DecodeString(-507860147) + this.Templates.resourceDropDown.ClientID
	                            + ResourceDecoder.DecodeString(-507860117),
	                templateScript);

	        // The key includes ClientID, so each Chat on a page gets its own block, and a repeated
	        // call for the same instance in one request is ignored.
	        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), this.ClientID + ResourceDecoder.DecodeString(-507860177),
		        js.ToString());

	        // Clearing makes a template script run on the client only once, on the response to the
	        // postback that chose it.
	        this.templateScript = string.Empty;
        }

        #endregion

        #region Render

        #region IStateManager

        /// <summary>
        /// LoadViewState
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(Object savedState) {
            //IStateManager interface
            if(savedState != null) {
                // The array is the three-slot layout written by SaveViewState: slot 0 base state,
                // slot 1 Templates, slot 2 SaveConversationButton; each slot is restored only when
                // present and its target exists.
                Object[] myState = (Object[]) savedState;
                if(myState[0] != null) {
                    base.LoadViewState(myState[0]);
                }
                if((myState[1] != null) &&
                    (Templates != null))
                {
                    ((IStateManager) (Templates)).LoadViewState(myState[1]);
                }
                if((myState[2] != null) &&
                    (SaveConversationButton != null))
                {
                    ((IStateManager) (SaveConversationButton)).LoadViewState(myState[2]);
                }
            }
        }

        /// <summary>
        /// Calls made through the IStateManager interface reach these explicit members instead of
        /// the protected overrides; both versions read the same three-slot layout.
        /// </summary>
        void IStateManager.LoadViewState(object state) {
            if(state != null) {
                Object[] myState = (Object[]) state;
                if(myState[0] != null) {
                    base.LoadViewState(myState[0]);
                }
                if((myState[1] != null) &&
                    (Templates != null))
                {
                    ((IStateManager) (Templates)).LoadViewState(myState[1]);
                }
                if((myState[2] != null) &&
                    (SaveConversationButton != null))
                {
                    ((IStateManager) (SaveConversationButton)).LoadViewState(myState[2]);
                }
            }
        }

        /// <summary>
        /// TrackViewState
        /// </summary>
        protected override void TrackViewState() {
            // The children already track from the constructor; repeating the call here keeps them
            // tracking when this control starts.
            base.TrackViewState();
            if(Templates != null) {
                ((IStateManager) (Templates)).TrackViewState();
            }
            if(SaveConversationButton != null) {
                ((IStateManager) (SaveConversationButton)).TrackViewState();
            }
        }

        /// <summary>
        /// Matches the protected override but also records that tracking has started, which is what
        /// IStateManager.IsTrackingViewState reports.
        /// </summary>
        void IStateManager.TrackViewState() {
            isTrackingViewState = true;
            base.TrackViewState();
            if(Templates != null) {
                ((IStateManager) (Templates)).TrackViewState();
            }
            if(SaveConversationButton != null) {
                ((IStateManager) (SaveConversationButton)).TrackViewState();
            }
        }

        /// <summary>
        /// SaveViewState
        /// </summary>
        protected override object SaveViewState() {
            // Always returns a three-element array even when every slot is null, so LoadViewState
            // can index all three slots without a length check.
            Object[] myState = new Object[3];

            myState[0] = base.SaveViewState();
            myState[1] = (Templates != null ? ((IStateManager) (Templates)).SaveViewState() : null);
            myState[2] = (SaveConversationButton != null ? ((IStateManager) (SaveConversationButton)).SaveViewState() : null);

            return myState;
        }

        /// <summary>
        /// Same layout as the protected SaveViewState, for callers going through the interface.
        /// </summary>
        object IStateManager.SaveViewState() {
            Object[] myState = new Object[3];

            myState[0] = base.SaveViewState();
            myState[1] = (Templates != null ? ((IStateManager) (Templates)).SaveViewState() : null);
            myState[2] = (SaveConversationButton != null ? ((IStateManager) (SaveConversationButton)).SaveViewState() : null);

            return myState;
        }

        /// <summary>
        /// Reports only what the explicit TrackViewState recorded.
        /// </summary>
        bool IStateManager.IsTrackingViewState {
            get {
                return isTrackingViewState;
            }
        }

        #endregion

        #endregion
    }

}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using HtmlTextWriter = System.Web.UI.HtmlTextWriter;

using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.EvolutionLibrary.Structure;
using JalveTix.EvolutionLibrary.Common;

using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;


namespace JalveTix.VisualEvolutionLibrary.Base
{
    /// <summary>
    /// A Web Control which allows to select some document elements (attachments and document templates) and send the document.
    /// </summary>
    public abstract class Base_Editor : CompositeControl
    {
        /// <summary>
        /// Determines if The Error Label is Visible.
        /// </summary>
        protected bool ErrorLabelVisible;

        /// <summary>
        /// Determines if The Msg Label is Visible.
        /// </summary>
        protected bool MsgLabelVisible;

        /// <summary>
        /// Used to determines the document has been sended successfully.
        /// </summary>
        protected bool SentOk;

        /// <summary>
        /// Send button control.
        /// </summary>
        private HcButton _sendButton;

        /// <summary>
        /// Templates Panel Control.
        /// </summary>
        private ResourcesList _templates;

        /// <summary>
        /// LastErrorMessage.
        /// </summary>
        private string _lastErrorMessage;

        /// <summary>
        /// BodyPanel Style.
        /// </summary>
        private Style _bodyPanelStyle;

        /// <summary>
        /// ButtonPanel Style.
        /// </summary>
        private Style _buttonPanelStyle;

        /// <summary>
        /// Parameters Panel Style.
        /// </summary>
        private Style _parametersPanelStyle;

        /// <summary>
        /// The body panel
        /// </summary>
        protected Panel BodyPanel = new Panel { ID = "BodyPanel" };

        /// <summary>
        /// The button panel
        /// </summary>
        protected Panel ButtonPanel = new Panel();

        /// <summary>
        /// The button panel separator
        /// </summary>
        protected HtmlGenericControl ButtonPanelSeparator = new HtmlGenericControl("hr") { EnableViewState = false };

        /// <summary>
        /// The parameters panel
        /// </summary>
        protected Panel ParametersPanel = new Panel();

        /// <summary>
        /// The error label
        /// </summary>
        protected Label ErrorLabel = new Label { ID = "ErrorLabel" };

        /// <summary>
        /// The error label text
        /// </summary>
        protected string ErrorLabelText = string.Empty;

        /// <summary>
        /// The MSG label
        /// </summary>
        protected Label MsgLabel = new Label { ID = "MsgLabel" };

        /// <summary>
        /// The MSG label text
        /// </summary>
        protected string MsgLabelText = string.Empty;

        /// <summary>
        /// The templates label
        /// </summary>
        protected Label TemplatesLabel = new Label { Text = Localizer.GetString("ctlBase_Editor_Templates") + ":" };

        /// <summary>
        /// The logo panel
        /// </summary>
        internal HtmlGenericControl LogoPanel = new HtmlGenericControl("div") { ID = "LogoPanel", EnableViewState = false };

        /// <summary>
        /// The body textbox
        /// </summary>
        protected TextBox BodyTextBox = new TextBox { Height = new Unit("100"), Width = new Unit("100%"), TextMode = TextBoxMode.MultiLine };

        /// <summary>
        /// The counter label
        /// </summary>
        protected Label CounterLabel = new Label { Text = "" };

        /// <summary>
        /// Initializes a new instance of the <see cref="Base_Editor"/> class.
        /// </summary>
        protected Base_Editor()
        {
            // The button is created in the constructor and starts tracking view state straight
            // away. From then on, changes made to it are kept in view state across postbacks.
            this.SendButton = new HcButton("SendButton", Localizer.GetString("ctlBase_Editor_SendButton"), true);
            ((IStateManager)this.SendButton).TrackViewState();


            // The templates list loads its entries from this page and fixes the drop-down width at
            // 150px. It starts tracking view state at once for the same reason as the button.
            this.Templates = new ResourcesList("Templates", Localizer.GetString("ctlBase_Editor_Templates")) { ResourcesUrl = "Base_Editor_Templates.aspx", resourceDropDown = { Width = new Unit("150px") } };
            ((IStateManager)this.Templates).TrackViewState();

            // These default heights have no unit, so Unit parses them as pixels.
            this.BodyPanelStyle = new Style { Height = new Unit("100") };
            this.ButtonPanelStyle = new Style { Height = new Unit("22") };
            this.ParametersPanelStyle = new Style { Height = new Unit("32") };

            // To control the chars number in the chat control
            this.BodyTextBox.TextChanged += (sender, args) =>
            {
                // The typed body is copied into view state so that Text returns what the user
                // entered after a postback. The TextChanged handler runs only when the posted text
                // differs from the previous value.
                ViewState["BodyText"] = this.BodyTextBox.Text;
            };
        }

        #region "Properties"

        #region "Public"

        /// <summary>
        /// Gets or sets the send button.
        /// </summary>
        /// <value>
        /// The send button.
        /// </value>
        /// <seealso cref="SendButton"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        Category("Evolution"),
        NotifyParentProperty(true),
        Browsable(true), LocalizedDescription("ctlBase_Editor_SendButton_Desc")]
        public HcButton SendButton
        {
            get
            {
                return this._sendButton;
            }

            set
            {
                this._sendButton = value;
            }
        }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        /// <seealso cref="Text"/>
        [Browsable(true),
        Category("Evolution"),
        DefaultValue(""),
        LocalizedDescription("ctlBase_Editor_Text_Desc"),
        Localizable(true),
        NotifyParentProperty(true)]
        public string Text
        {
            get
            {
                // Convert.ToString turns a missing view state entry into an empty string, so the
                // value returned here is never null.
                return Convert.ToString(ViewState["BodyText"]);
            }

            set
            {
                // The value is written both to view state and to the textbox. This keeps them in
                // step until SetValues copies Text back into the textbox.
                ViewState["BodyText"] = value;
                this.BodyTextBox.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the templates.
        /// </summary>
        /// <value>
        /// The templates.
        /// </value>
        /// <seealso cref="Templates"/>
        [Browsable(true),
        Category("Evolution"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),        
        NotifyParentProperty(true), LocalizedDescription("ctlBase_Editor_Templates_Desc")]
        public ResourcesList Templates
        {
            get
            {
                return this._templates;
            }
            set
            {
                this._templates = value;
            }
        }

        #endregion

        #region "Internals"

        /// <summary>
        /// Gets or sets the LastErrorMessage text.
        /// </summary>
        /// <value>
        /// The LastErrorMessage text.
        /// </value>
        /// <seealso cref="LastErrorMessage"/>
        [Browsable(false)]
        public string LastErrorMessage
        {
            get { return this._lastErrorMessage; }
        }

        /// <summary>
        /// Sets the last error message.
        /// </summary>
        /// <param name="lastErrorMessage">The last error message.</param>
        internal void SetLastErrorMessage(string lastErrorMessage)
        {
            this._lastErrorMessage = lastErrorMessage;
        }

        #endregion

        #region "Styles"

        /// <summary>
        /// Gets or sets the body panel style.
        /// </summary>
        /// <value>
        /// The body panel style.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        NotifyParentProperty(true),
        DefaultValue(null), LocalizedDescription("ctlBase_Editor_BodyPanelStyle_Desc")]
        public Style BodyPanelStyle
        {
            get
            {
                return this._bodyPanelStyle;
            }

            set
            {
                this._bodyPanelStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the button panel style.
        /// </summary>
        /// <value>
        /// The button panel style.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        NotifyParentProperty(true),
        DefaultValue(null), LocalizedDescription("ctlBase_Editor_ButtonPanelStyle_Desc")]
        public Style ButtonPanelStyle
        {
            get
            {
                return this._buttonPanelStyle;
            }

            set
            {
                this._buttonPanelStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameters panel style.
        /// </summary>
        /// <value>
        /// The parameters panel style.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        NotifyParentProperty(true),
        DefaultValue(null), LocalizedDescription("ctlBase_Editor_ParametersPanelStyle_Desc")]
        public Style ParametersPanelStyle
        {
            get
            {
                return this._parametersPanelStyle;
            }

            set
            {
                this._parametersPanelStyle = value;
            }
        }
        #endregion

        #endregion
        #region "Events"

        #region "OnPreRender"
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The templates list is refreshed on every request before rendering, so its choices
            // reflect the current set of resources.
            this.Templates.RefreshList();
            base.OnPreRender(e);
        }
        #endregion

        #endregion

        #region "Methods"

        #region "Private methods"

        /// <summary>
        /// Sets the values.
        /// </summary>
        protected virtual void SetValues()
        {
            // The label text and visibility come from the protected fields, so derived classes set
            // those fields before calling this method.
            this.ErrorLabel.Text = this.ErrorLabelText;
            this.ErrorLabel.Visible = ErrorLabelVisible;
            // The error label is styled as small, dark red italic text, while the message label
            // below is small dark green text.
            ErrorLabel.Font.Italic = true;
            ErrorLabel.Font.Size = FontUnit.XSmall;
            ErrorLabel.ForeColor = Color.DarkRed;

            MsgLabel.Text = MsgLabelText;
            MsgLabel.Visible = MsgLabelVisible;
            MsgLabel.Font.Size = FontUnit.XSmall;
            MsgLabel.ForeColor = Color.DarkGreen;
            // The textbox is filled again from view state, so the body survives postbacks even
            // when the textbox itself was reset.
            BodyTextBox.Text = this.Text;
            // The prompt and empty-list texts are localized on every call, so they follow the
            // current request's culture.
            this.Templates.NoResourcesAvailableText = Localizer.GetString("ctlBase_Editor_Templates_NoResources");
            this.Templates.SelectResourceText = Localizer.GetString("ctlBase_Editor_Templates_SelectTemplate");
            // The caption shows only when the template list itself is visible.
            TemplatesLabel.Visible = this.Templates.Visible;
        }

        #endregion

        /// <summary>
        /// Sends the edited message; true when it was sent.
        /// </summary>
        public abstract bool Send();

        /// <summary>
        /// Click handler of the send button.
        /// </summary>
        protected virtual void SendButton_Click(object sender, EventArgs e)
        {
            this.Send();
        }
        #endregion
    }
}

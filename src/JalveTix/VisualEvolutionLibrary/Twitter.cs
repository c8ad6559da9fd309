/*
 * Renders one stored tweet document as a timeline item inside an ASP.NET web control, with buttons
 * to reply, send a direct message, retweet or toggle favorite. CreateChildControls builds the
 * layout: error label, a button panel with the API script, the viewer's buttons and the four
 * Twitter buttons, the header panels, a body panel and the editor. OnPreRender picks the document
 * (the initial contact's when the viewer's IdDocument is -1, otherwise by id), loads it, fills the
 * body from its properties and JSON content, and enables or greys buttons from its flags. Click
 * handlers read the same document to fill the editor, or update the favorite flag and call
 * Twitterizer. The control, editor and viewer keep their view state in one three-slot array.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static JalveTix.EvolutionLibrary.Gestion.Transaccion;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.enums;
using JalveTix.VisualEvolutionLibrary.I18n;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using ZALTEVAN.Comun.Enumerator;
using Twitterizer;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// ctlTwitter_Desc
    /// </summary>
    [
        Designer(typeof(TwitterDesigner)), ToolboxData(
            "<{0}:Twitter runat=\"server\" BodyPanelStyle-BackColor=\"White\" \r\n            BodyPanelStyle-Height=\"100px\" HeadersPanelsLabelStyle-Font-Bold=\"True\" \r\n            Viewer_DocumentPanelStyle-Width=\"100%\" Viewer-DocumentHeadersVisible=\"False\" Editor-Headers-From-Enabled=\"False\" \r\n            Viewer-DocumentPropertiesVisible=\"False\" width=\"100%\"\r\n            HeadersPanelsLabelStyle-Width=\"10%\" HeadersPanelsValueStyle-Width=\"88%\" Viewer-OpenButton-Visible=\"False\"\r\n            Editor-Templates-Visible=\"True\" Editor-Templates-Extensions=\"txt\" Editor-Templates-ResourcesUrl=\"~/Resources/Templates\"\r\n            ></{0}:Twitter>")
        , DisplayName("Twitter"), LocalizedDescription("ctlTwitter_Desc"),
        System.Drawing.ToolboxBitmap(typeof(Twitter), "Resources.Images.ico-twitter.bmp")
    ]
    public class Twitter : Base_Viewer
    {
        #region Declarations

        /// <summary>
        /// Holds the document choice (IdDocument, with -1 meaning the initial contact's document),
        /// the SendEnabled flag that shows the Twitter buttons, and the header flags passed to
        /// SetHeaderValues.
        /// </summary>
        private DocumentViewerTwitter _viewer;
        /// <summary>
        /// Its inner Editor control receives the tweet id, sender id and send type from the Prepare
        /// methods, and its TwitterTokens supply the OAuth values used by SendLikeUnlikeMessage.
        /// </summary>
        private HcTwitter_Editor _editor;

        /// <summary>
        /// ctlTwitter_Viewer_Desc
        /// </summary>
        [
            Category("Evolution"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
            , NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDescription("ctlTwitter_Viewer_Desc")
        ]
        public DocumentViewerTwitter Viewer
        {
            // Created in the constructor, so it is not null unless a caller assigns null through
            // this setter.
            get { return _viewer; }
            set { _viewer = value; }
        }

        /// <summary>
        /// ctlTwitter_Editor_PropDesc
        /// </summary>
        [
            Category("Evolution"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
            , NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDescription("ctlTwitter_Editor_PropDesc")
        ]
        public HcTwitter_Editor Editor
        {
            // Created in the constructor; LoadViewState, TrackViewState and SaveViewState check it
            // for null before use.
            get { return _editor; }
            set { _editor = value; }
        }


        /// <summary>
        /// The four buttons are field initializers, so each control instance gets new buttons with
        /// their texts read from Localizer at construction time.
        /// </summary>
        private System.Web.UI.WebControls.Button _replyButton = new System.Web.UI.WebControls.Button
        {
            ID = "replyButton",
            CssClass = "twitter-buttons-first-child",
            Text = Localizer.GetString("LC_TWITTER_BUTTON_REPLY"),
            ToolTip = Localizer.GetString("LC_TWITTER_BUTTON_REPLY_TOOL_TIP")
        };

        /// <summary>
        /// Unlike the other three buttons, this one gets a fixed width of 120px.
        /// </summary>
        private System.Web.UI.WebControls.Button _dmButton = new System.Web.UI.WebControls.Button
        {
            ID = "dmButton",
            CssClass = "twitter-buttons-middle-child",
            Text = "Mensaje privado",
            ToolTip = Localizer.GetString("LC_TWITTER_BUTTON_DM_TOOL_TIP"),
            Width = new Unit("120px")
        };

        /// <summary>
        /// Hidden unless the viewer's SendEnabled is true; clicking it fills the editor for a
        /// retweet and shows it.
        /// </summary>
        private System.Web.UI.WebControls.Button _rtButton = new System.Web.UI.WebControls.Button
        {
            ID = "rtButton",
            CssClass = "twitter-buttons-last-child",
            Text = Localizer.GetString("LC_TWITTER_BUTTON_RTRESPONSE"),
            ToolTip = Localizer.GetString("LC_TWITTER_BUTTON_RT_TOOL_TIP")
        };

        /// <summary>
        /// This localized text does not reach the page, because CreateChildControls sets it to "Fv"
        /// and OnPreRender switches it to "UnFv" for a favorite.
        /// </summary>
        private System.Web.UI.WebControls.Button _fvButton = new System.Web.UI.WebControls.Button
        {
            ID = "fvButton",
            CssClass = "twitter-fv-last-child",
            Text = Localizer.GetString("LC_TWITTER_BUTTON_FAVORITES"),
            ToolTip = Localizer.GetString("LC_TWITTER_BUTTON_FV_TOOL_TIP")
        };

        #endregion

        #region Metodos de propiedades

        /// <summary>
        /// Propiedad que devuelve los controles hijos
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Building the children on first access means outside code that reads Controls
                // sees the full layout and not an empty collection.
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Merged into _bodyPanel by SetInitValues; its Height is also copied onto the inner div,
        /// which has auto overflow, so a long tweet scrolls inside that height.
        /// </summary>
        private Style _bodyPanelStyle = new Style();

        /// <summary>
        /// ctlTwitter_BodyPanelStyle_Desc
        /// </summary>
        [DefaultValue(
            null), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        , Category("Styles"), LocalizedDescription("ctlTwitter_BodyPanelStyle_Desc")
        ]
        public Style BodyPanelStyle
        {
            // There is no setter; markup fills this style through subproperties such as
            // BodyPanelStyle-Height in the toolbox data.
            get { return _bodyPanelStyle; }
        }   


        #endregion

        #region Controls

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public Twitter()
        {
            // View state tracking starts right after construction, so values set on the editor and
            // viewer from that point are recorded in their view state.
            _editor = new HcTwitter_Editor();
            
            ((IStateManager)_editor).TrackViewState();


            // The viewer's view state is saved in slot 2 of the control's array and the editor's
            // in slot 1.
            _viewer = new DocumentViewerTwitter();
            ((IStateManager)_viewer).TrackViewState();


        }

        /// <summary>
        /// Outer panel that takes the merged body style and holds the inner div.
        /// </summary>
        private Panel _bodyPanel = new Panel
        {
            ID = "bodyPanel",
        };

        /// <summary>
        /// View state is off because OnPreRender writes InnerHtml again on every request.
        /// </summary>
        private HtmlGenericControl _bodyInternalPanel = new HtmlGenericControl("div")
        {
            ID = "bodyInternalPanel",
            EnableViewState = false
        };

        /// <summary>
        /// Script tag whose src is set to the embedded API.js resource in CreateChildControls.
        /// </summary>
        private HtmlGenericControl _apiScript = new HtmlGenericControl("script")
        {
            ID = "apiScript",
            EnableViewState = false
        };

        /// <summary>
        /// Crea los controles hijos necesarios
        /// </summary>
        protected override void CreateChildControls()
        {
            #region Se inicializan los valores de propiedades externas
            // In the designer the styles are applied here for the preview. At run time only the
            // handlers are wired, and SetInitValues runs later in OnPreRender.
            if (DesignMode)
                SetInitValues();
            else
                SetEvents();
            #endregion

            #region Separador de texto de error y de los botones + Objeto Abrir
            // The error label comes first, so a load error from OnPreRender appears above the
            // buttons.
            Controls.Add(ErrorLabel);
            #endregion

            #region Paneles del control

            // The URL is served by the ASP.NET web-resource handler from the assembly's embedded
            // API.js.
            _apiScript.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(
                this.GetType(), "JalveTix.VisualEvolutionLibrary.Resources.JavaScript.API.js");
            _apiScript.Attributes["type"] = "text/javascript";
            _apiScript.Style[HtmlTextWriterStyle.Position] = "relative";
            _apiScript.Style[HtmlTextWriterStyle.Height] = "100%";
            // The script tag sits in the button panel, ahead of the buttons.
            ButtonPanel.Controls.Add(_apiScript);

            // The viewer's open button is added before the treated button and the four Twitter
            // buttons.
            ButtonPanel.Controls.Add(_viewer.OpenButton.buttonControl);

            // VisibilityOverride receives the document id. The treated button is added only for
            // the initial contact's document (-1) and is hidden for any stored document.
            _viewer.TreatedButton.VisibilityOverride = _viewer.IdDocument;
            if (_viewer.IdDocument == -1) 
            {
                
                // A 30px empty label puts space before the treated button, but only when that
                // button is visible.
                if (_viewer.TreatedButton.Visible)
                    ButtonPanel.Controls.Add(new Label
                    {
                        Text = string.Empty,
                        Width = new Unit("30px"),
                        EnableViewState = false
                    });

                ButtonPanel.Controls.Add(_viewer.TreatedButton.buttonControl);
            }
            else
            {
                // For a stored document the treated button is hidden and never added to the panel.
                _viewer.TreatedButton.Visible = false;
            }

            // All four buttons are always added to the panel, but they are shown only when the
            // viewer allows sending.
            ButtonPanel.Controls.Add(_replyButton);
            _replyButton.Visible = _viewer.SendEnabled;
            ButtonPanel.Controls.Add(_dmButton);
            _dmButton.Visible = _viewer.SendEnabled;
            ButtonPanel.Controls.Add(_rtButton);
            _rtButton.Visible = _viewer.SendEnabled;
            ButtonPanel.Controls.Add(_fvButton);
            _fvButton.Visible = _viewer.SendEnabled;
            // Default favorite label; OnPreRender changes it to "UnFv" when the document's
            // isFavorite property is True.
            _fvButton.Text = "Fv";

            // Inline display with left padding keeps the buttons on one line, offset 30px.
            ButtonPanel.Style[HtmlTextWriterStyle.Display] = "inline";
            ButtonPanel.Style["padding-left"] = "30px";
            // The order of these additions is the render order: buttons, separator, document
            // headers, separator, body, an empty div, and then the editor added below.
            Controls.Add(ButtonPanel);
            Controls.Add(ButtonPanelSeparator);
            Controls.Add(DocumentPanel);
            Controls.Add(HeaderPanelSeparator);
            _bodyPanel.Controls.Add(_bodyInternalPanel);
            Controls.Add(_bodyPanel);
            // An empty div with no ID and view state off, placed after the body panel and before
            // the editor.
            Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("div") { EnableViewState = false });

            // At run time the headers are set in OnPreRender instead, and only when one of the
            // viewer's header flags is on.
            if (DesignMode)
                SetHeaderValues(_viewer.DocumentHeadersVisible, _viewer.DocumentPropertiesVisible, null);
            #endregion

            #region gui

            if (DesignMode)
            {
                // Design-time placeholder that copies the markup and CSS classes OnPreRender
                // generates, with sample text and the embedded logo in place of real tweet data.
                string content = String.Empty;
                content += "<table height=\"100%\" width=\"100%\"";
                content += " bgcolor=\"#2f7ac3\"";
                content += " >";
                content += "    <tbody bordercolor=\"#000000\">";
                content += "        <tr>";
                content += "            <td height=\"30px\">";
                content += "\r\n";
                content += "                <h2 style=\"font-size:22px;";
                content += " color: white;";
                content += " font-style:normal;";
                content += " text-shadow:none;";
                content += "\"";
                content += " align=\"left\"";
                content += "\r\n";
                content += ">FV/RT y DM";
                content += "                </h2>";
                content += "            </td>";
                content += "\r\n";
                content += "        </tr>";
                content += "        <tr>";
                content += "            <td valign=\"top\">";
                content += "\r\n";
                content += "                <table bgcolor=\"#ffffff\"";
                content += " ";
                content += "\r\n";
                content += " frame=\"below\" bordercolor=\"#aaaaaa\" border=\"1\" width=\"100%\" height=\"90\">";
                content += "                   <tbody bordercolor=\"#000000\">";
                content += "                        <tr>";
                content += "\r\n";
                content += "                            <td bgcolor=\"#fafafa\"";
                content += " width=\"50\"";
                content += " ";
                content += ">";
                content += "\r\n";
                content += "                            </td>";
                content += "                        </tr>";
                content += "                    </tbody>";
                content += "                </table>";
                content += "\r\n";
                content += "            </td>";
                content += "        </tr>";
                content += "    </tbody></table>";
                content += "\r\n";
                content += "<br />";
                content += "<div class=\"htmlgen-timeline\">";
                content += "	<div class=\"htmlgen-timeline-item-avatar\">";
                content += "		<img src=\"" + Page.ClientScript.GetWebResourceUrl(this.GetType(), "JalveTix.VisualEvolutionLibrary.Resources.Images.ico-logo-belvolin.gif") + "\" alt=\"\" />";
                content += "	</div>";
                content += "	<div class=\"htmlgen-timeline-item\">";
                content += "		<div class=\"htmlgen-timeline-item-section\">";
                content += "			<span class=\"htmlgen-timeline-item-dm\" style=\"display: none;\"></span>";
                content += "			<div class=\"htmlgen-timeline-item-user-info-names\">";
                content += "				<h1 style=\"font-weight: bolder;\">Usuario</h1><p>@usuario</p>";
                content += "				<a class=\"htmlgen-timeline-item-link\">Twitter</a>";
                content += "				<span class=\"htmlgen-timeline-item-simpletext\">FV/RT y DM</span>";
                content += "			</div>";
                content += "		</div>";
                content += "		<hr class=\"htmlgen-timeline-item-separator\" />";
                content += "		<div class=\"htmlgen-timeline-item-section\">";
                content += "			<div class=\"htmlgen-timeline-item-content\">Tweet</div>";
                content += "		</div>";
                content += "	</div>";
                content += "</div>";

                // At run time this div is filled by OnPreRender, so the placeholder appears only
                // in the designer.
                _bodyInternalPanel.InnerHtml = content;
            }

            #endregion

            #region Editor
            // The designer preview shows the editor only if SendEnabled is set. At run time the
            // editor starts hidden, and ShowEditor reveals it after a button click.
            if (DesignMode)
            {
                this.Editor.Editor.Style[HtmlTextWriterStyle.BackgroundColor] = "white";
                this.Editor.Editor.Visible = _viewer.SendEnabled;
            }
            else
            {
                this.Editor.Editor.Visible = false;
            }
            // Template selection is hidden here even though the toolbox data sets
            // Editor-Templates-Visible to True.
            this.Editor.Editor.Templates.Visible = false;
            this.Editor.Editor.Width = new Unit("100%");
            // The editor is the last child, so it renders below the tweet body.
            this.Controls.Add(this.Editor.Editor);

            // Outside design mode the editor was hidden just above, so this call runs on every
            // run-time build of the children.
            if (!DesignMode && !this.Editor.Editor.Visible)
            {
                this.Editor.Editor.InitializeTwitterAccount();
            }
            #endregion
        }

        /// <summary>
        /// Runs after postback event handlers, so the button states set here are what is rendered.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            #region Se inicializan los valores de propiedades externas
            // Re-enables all four buttons and reapplies the body style. The document checks below
            // then disable what does not apply.
            SetInitValues();
            #endregion

            #region Se carga el documento de eListado
            //Variable que contendrá el documento de eListado que se visualizará
            Document doc;
            // The same choice appears in every Prepare method and in SendLikeUnlikeMessage, so all
            // of them act on the document shown here.
            if (_viewer.IdDocument == -1)
            {
                doc = ContactoInicial.Document;
            }
            else
            {

                doc = new Document(_viewer.IdDocument, "finalProcessListSelected");
            }

            try
            {
                // If loading fails, the error label shows the exception message and the body shows
                // a localized error. Execution then continues with the unloaded document.
                doc.Load(false);
            }
            catch (Exception ex)
            {
                ErrorLabel.Visible = true;
                ErrorLabel.Text = Localizer.GetString("LC_CTLTWITTER_01_LOAD_DOCUMENT_ERROR") + ex.Message;

                _bodyInternalPanel.InnerHtml = Localizer.GetString("LC_CTLTWITTER_02_ERROR_EXTENSION_INCUMPATIBILITY");
            }
            #endregion

            #region Se cargan las cabeceras

            //Si visible es true o si las propiedades son visibles se establecen los valores de las cabeceras
            if (_viewer.DocumentHeadersVisible || _viewer.DocumentPropertiesVisible)
                SetHeaderValues(_viewer.DocumentHeadersVisible, _viewer.DocumentPropertiesVisible, null);
            #endregion

            #region Favoritos, mensajes directos y contenido del tweet
            // With no document (-1) the body is left as it is and all four buttons are disabled at
            // the end of the method.
            if (doc.IdDocument != -1)
            {


                // The string comparison is exact, so only the stored value "True" shows the "UnFv"
                // label and the favorite image.
                if (doc.GetProperty("isFavorite") == "True")
                {
                    _fvButton.Text = "UnFv";
                    _fvButton.Style["background-image"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "JalveTix.VisualEvolutionLibrary.Resources.Images.Fv.png");
                }

                // A direct message cannot be replied to, retweeted or favorited here, so those
                // three buttons are disabled and greyed, while the DM button stays usable.
                if (doc.GetProperty("isDM") == "true")
                {
                    _replyButton.Enabled = false;
                    _replyButton.Style.Add("background-color", "#cccccc");
                    _replyButton.Style.Add("background-image", "none");
                    _rtButton.Enabled = false;
                    _rtButton.Style.Add("background-color", "#cccccc");
                    _rtButton.Style.Add("background-image", "none");
                    _fvButton.Enabled = false;
                    _fvButton.Style.Add("background-color", "#cccccc");
                    _fvButton.Style.Add("background-image", "none");
                }

                // Every property value is passed through HtmlEncode or HtmlAttributeEncode before
                // it goes into the markup. formatTweet returns text that is already encoded, with
                // links added.
                String content = string.Empty;
                
                try
                {
                    content += "<div class=\"htmlgen-timeline\">";
                    content += "	<div class=\"htmlgen-timeline-item-avatar\">";
                    // The avatar image carries the user name as alt text, "@screenName" as title,
                    // and the user id as a data attribute.
                    content += "		<img src=\"" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("imageUrl")) + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("userName")) + "\" title=\"@" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("screenName")) + "\" data-user-id=\"" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("userId")) + "\" />";
                    content += "	</div>";
                    content += "	<div class=\"htmlgen-timeline-item\">";
                    content += "		<div class=\"htmlgen-timeline-item-section\">";
                    // The isDM value is written into a hidden span, so the page markup carries it
                    // without displaying it.
                    content += "			<span class=\"htmlgen-timeline-item-dm\" style=\"display: none;\">" + HttpUtility.HtmlEncode(doc.GetProperty("isDM")) + "</span>";
                    content += "			<div class=\"htmlgen-timeline-item-user-info-names\">";
                    // Links to the author's profile by screen name; the title joins the localized
                    // "view profile" text with the screen name.
                    content += "				<a target=\"_blank\" data-user-id=\"" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("userId")) + "\" href=\"https://twitter.com/" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("screenName")) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(Localizer.GetString("LC_CTLTWITTER_VIEW_PROFILE") + doc.GetProperty("screenName")) + "\"><h1 style=\"font-weight: bolder;\">" + HttpUtility.HtmlEncode(doc.GetProperty("userName")) + "</h1><p>@" + HttpUtility.HtmlEncode(doc.GetProperty("screenName")) + "</p></a>";
                    // The status link is built from the screen name and id_tweet.
                    content += "				<a target=\"_blank\" class=\"htmlgen-timeline-item-link\" href=\"https://twitter.com/" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("screenName")) + "/status/" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("id_tweet")) + "\">Twitter</a>";
                    // The title keeps the raw dateSent value, while the visible text is the short
                    // form from FormatPostDate.
                    content += "				<span class=\"htmlgen-timeline-item-simpletext\" title=\"" + HttpUtility.HtmlAttributeEncode(doc.GetProperty("dateSent")) + "\">" + HttpUtility.HtmlEncode(FormatPostDate(doc.GetProperty("dateSent"))) + "</span>";
                    content += "			</div>";
                    content += "		</div>";
                    content += "		<hr class=\"htmlgen-timeline-item-separator\" />";
                    content += "		<div class=\"htmlgen-timeline-item-section\">";
                    // The tweet text and any media images go in separate divs within the same
                    // section.
                    content += "			<div class=\"htmlgen-timeline-item-content\">" + formatTweet(doc) + "</div><div class=\"htmlgen-timeline-item-media\">" + formatMedia(doc) + "</div>";
                    content += "		</div>";
                    content += "	</div>";
                    content += "</div>";

                }

                catch (Exception)
                {
                    // Any exception while building, such as a dateSent that DateTime.Parse
                    // rejects, replaces the whole item with a localized error message.
                    content = Localizer.GetString("LC_CTLTWITTER_03_ERROR_PROPETIES");
                }


                _bodyInternalPanel.InnerHtml = content;

                // The early return keeps the buttons enabled for a loaded document; only the
                // no-document path below disables them.
                return;
            }
            // No document to act on, so every action button is disabled.
            _replyButton.Enabled = false;
            _dmButton.Enabled = false;
            _rtButton.Enabled = false;
            _fvButton.Enabled = false;

            #endregion
        }



        #endregion

        #region Otros Métodos
        /// <summary>
        /// Inicializa los valores generales del componente
        /// </summary>
        protected void SetInitValues()
        {
            #region Se habilita los botones originales, se le asigna los estilos y se carga a un panel
            // Resets the button states on each call, because OnPreRender may have disabled buttons
            // for a DM or for a missing document.
            this._replyButton.Enabled = true;
            this._dmButton.Enabled = true;
            this._rtButton.Enabled = true;
            this._fvButton.Enabled = true;

            // MergeWith copies only the properties the panel style has not already set.
            this._bodyPanel.ControlStyle.MergeWith(this._bodyPanelStyle);
            this._bodyInternalPanel.Style.Add(HtmlTextWriterStyle.Overflow, "auto");
            // The Unit's string form, for example "100px" from the toolbox data, becomes the inner
            // div's CSS height.
            this._bodyInternalPanel.Style.Add(HtmlTextWriterStyle.Height, this._bodyPanelStyle.Height.ToString());
            this._bodyInternalPanel.Style.Add(HtmlTextWriterStyle.Width, "100%");
            #endregion

            //Asignacion de valores base
            SetInitValues(_viewer.DocumentHeadersVisible, _viewer.DocumentPropertiesVisible);
        }

        /// <summary>
        /// Asigna los manejadores de eventos de los botones y del visor
        /// </summary>
        private void SetEvents()
        {
            // Called only at run time, from CreateChildControls.
            _replyButton.Click += ReplyButton_Click;
            _dmButton.Click += DMButton_Click;
            _rtButton.Click += RTButton_Click;
            _fvButton.Click += FvButton_Click;

            // The viewer's own reply, DM and retweet actions reuse the same Prepare methods but do
            // not call ShowEditor.
            _viewer.AddReplyMessageHandler(PrepareReplyMessage);
            _viewer.AddDirectMessageHandler(PrepareDMMessage);
            _viewer.AddRetweetHandler(PrepareRTMessage);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The widget loader script is registered during Init, before the page renders.
            AddJavaScript();
        }


        protected void FvButton_Click(Object sender, EventArgs e)
        {
            // A favorite click makes no use of the editor; it toggles the flag and calls Twitter
            // right away.
            SendLikeUnlikeMessage(sender, e);
        }

        protected void ReplyButton_Click(Object sender, EventArgs e)
        {
            // Each of these three handlers first sets the editor's target and send type, then
            // makes the editor visible.
            PrepareReplyMessage(sender, e);
            ShowEditor();
        }

        protected void DMButton_Click(Object sender, EventArgs e)
        {
            PrepareDMMessage(sender, e);
            ShowEditor();
        }

        protected void RTButton_Click(Object sender, EventArgs e)
        {
            PrepareRTMessage(sender, e);
            ShowEditor();
        }

        protected void PrepareReplyMessage(  Object sender, EventArgs e)  {
            // These preparations use the document that the viewer displays, as OnPreRender picks it.
            Document doc = _viewer.IdDocument == -1 ? ContactoInicial.Document : new Document(_viewer.IdDocument, "finalProcessListSelected");
            // Decimal.Parse throws if id_tweet is missing or not numeric, and the exception leaves
            // the handler without setting SendType.
            Editor.Editor.TwitterStatusId = Decimal.Parse(doc.GetProperty("id_tweet"));
            Editor.Editor.SendType = TwitterResponseType.ReplyTo;

        }

        protected void PrepareDMMessage(Object sender, EventArgs e)
        {
            Document doc = _viewer.IdDocument == -1 ? ContactoInicial.Document : new Document(_viewer.IdDocument, "finalProcessListSelected");
            // A DM needs the author's numeric userId as SenderId in addition to the tweet id.
            Editor.Editor.TwitterStatusId = Decimal.Parse(doc.GetProperty("id_tweet"));
            Editor.Editor.SenderId = Decimal.Parse(doc.GetProperty("userId"));
            Editor.Editor.SendType = TwitterResponseType.DM;
        }

        protected void PrepareRTMessage(Object sender, EventArgs e)
        {
            Document doc = _viewer.IdDocument == -1 ? ContactoInicial.Document : new Document(_viewer.IdDocument, "finalProcessListSelected");
            // SendType is set after the id parse, so a failed parse leaves the previous SendType
            // in place.
            Editor.Editor.TwitterStatusId = Decimal.Parse(doc.GetProperty("id_tweet"));
            Editor.Editor.SendType = TwitterResponseType.RT;
            Editor.Editor.SUrl = "https://twitter.com/" + doc.GetProperty("userId") + "/status/" + doc.GetProperty("id_tweet");
        }

        protected void SendLikeUnlikeMessage(Object sender, EventArgs e)
        {
            
                // The document is read a second time through the ZALTEVAN data layer, by the same
                // id, using the ECMConnectionString connection string, so its property can be
                // changed and saved.
                Document doc = _viewer.IdDocument == -1 ? ContactoInicial.Document : new Document(_viewer.IdDocument, "finalProcessListSelected");
                ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document document = new ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document(
                            ConfigurationManager.ConnectionStrings["ECMConnectionString"].ToString());
                document.Load(doc.IdDocument, true);

                // The four OAuth values come from the editor's TwitterTokens and authorize the
                // favorite create or delete call.
                Twitterizer.OAuthTokens tokens = new OAuthTokens
                {
                    AccessToken = Editor.TwitterTokens.AccessToken,
                    AccessTokenSecret = Editor.TwitterTokens.AccessTokenSecret,
                    ConsumerKey = Editor.TwitterTokens.ConsumerKey,
                    ConsumerSecret = Editor.TwitterTokens.ConsumerSecret
                };
                // Any stored value other than exactly "True", including a missing one, counts as
                // not favorite, so the click marks it as favorite.
                if (document.Properties["isFavorite"] != "True")
                {
                    // Remove followed by Add replaces the property value. The update is saved, and
                    // the button text changes, before the Twitter call is made.
                    document.Properties.Remove("isFavorite");
                    document.Properties.Add("isFavorite", "True");
                    document.Update();
                    _fvButton.Text = "UnFv";
                    TwitterFavorite.Create(tokens, Convert.ToDecimal(doc.GetProperty("id_tweet")));
                }
                else
                {
                    // The reverse path stores "False", resets the label to "Fv", and deletes the
                    // favorite on Twitter.
                    document.Properties.Remove("isFavorite");
                    document.Properties.Add("isFavorite", "False");
                    document.Update();
                    _fvButton.Text = "Fv";
                    TwitterFavorite.Delete(tokens, Convert.ToDecimal(doc.GetProperty("id_tweet")));
                }
            
        }

        public void ShowEditor()
        {
            // Button clicks use this to reveal the editor that CreateChildControls hides at run
            // time.
            this.Editor.Editor.Visible = true;
        }
        public void HideEditor()
        {
            // Hides the inner editor again.
            this.Editor.Editor.Visible = false;
        }
        
        private void AddJavaScript() {
            #region Registro del script
            
            // Braces are doubled for string.Format, and {0} is replaced by the widget script URL.
            // The client code adds a script tag with id twitter-wjs only if no element with that
            // id exists, and returns window.twttr or a stub that queues ready callbacks.
            string js = @"window.twttr = (function(d, s, id) {{
  var t, js, fjs = d.getElementsByTagName(s)[0];
  if (d.getElementById(id)) return; js=d.createElement(s); js.id=id;
  js.src=""{0}""; fjs.parentNode.insertBefore(js, fjs);
  return window.twttr || (t = {{ _e: [], ready: function(f){{ t._e.push(f) }} }});
}}(document, ""script"", ""twitter-wjs""));";

            string widgetsUrl = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "JalveTix.VisualEvolutionLibrary.Resources.JavaScript.widgets.js");
            // The type and key "popup_scp" identify the block, so ClientScript registers it once
            // per page even if several controls of this type are present.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "popup_scp", string.Format(js, widgetsUrl), true);

            

            #endregion
        }

        private string FormatPostDate(string date)
        {
            
            // DateTime.Parse uses the current culture and throws on text it cannot read.
            // OnPreRender catches that and shows the error message instead.
            DateTime postDate = DateTime.Parse(date);
            
            // The "/" and ":" in these custom formats are replaced by the current culture's
            // separators.
            var timeStr = postDate.ToString("HH:mm");
            var dateStr = postDate.ToString("dd/MM/yyyy");
            // A post from today shows the localized "today" text before the time, for example
            // "<today> 14:05". A post from yesterday gets the localized "yesterday" text. Anything
            // older shows dd/MM/yyyy and then the time.
            if (postDate.Day == DateTime.Today.Day && postDate.Month == DateTime.Today.Month && postDate.Year == DateTime.Today.Year)
            {
                dateStr = Localizer.GetString("LC_CTLTWITTER_01_HTMLGEN_TIMELINE_ITEM_SIMPLETEXT_TODAY");
            } else if (postDate.Day == DateTime.Today.AddDays(-1).Day && postDate.Month == DateTime.Today.AddDays(-1).Month && postDate.Year == DateTime.Today.AddDays(-1).Year)
            {
                dateStr = Localizer.GetString("LC_CTLTWITTER_02_HTMLGEN_TIMELINE_ITEM_SIMPLETEXT_YESTERDAY");
            }

            // Date part and time part are joined with one space.
            return string.Format("{0} {1}", dateStr, timeStr);
        }

        private string formatTweet(Document doc)
        {
            #region Obtencion del Mensaje formateado del tweet

            JObject json;

            string content = string.Empty;

            try
            {
                if (doc.Content != null)
                {
                    // A content type of JSON with charset utf-16 is decoded as UTF-16 little
                    // endian. Every other type is read as ASCII, which turns each byte above 127
                    // into '?'.
                    switch (doc.MimeType)
                    {
                        case "application/json":
                            json = JObject.Parse(Encoding.ASCII.GetString(doc.Content));

                            break;
                        case "application/json; charset=utf-16":
                            json = JObject.Parse(Encoding.Unicode.GetString(doc.Content));

                            break;
                        default:
                            json = JObject.Parse(Encoding.ASCII.GetString(doc.Content));

                            break;
                    }

                    // For a retweet, the own text is kept up to and including its first "}" and
                    // the original tweet's text is appended. For example, "RT {a} x" plus "hola"
                    // gives "RT {a}hola". With no "}", IndexOf returns -1 and the own part is
                    // empty.
                    if (json["retweeted_status"] != null && json["retweeted_status"].ToString() != "")
                    {
                        string ownText = json["text"].ToString();
                        ownText = ownText.Substring(0, ownText.IndexOf("}") + 1);
                        content = ownText + json["retweeted_status"]["text"].ToString();
                    }
                    else if (json["text"] != null && json["text"].ToString() != "")
                    {
                        // Without a retweet, the fallbacks are tried in order: JSON text, then
                        // JSON subject, then the document's Subject.
                        content = json["text"].ToString();
                    }
                    else if (json["subject"] != null && json["subject"].ToString() != "")
                    {
                        content = json["subject"].ToString();
                    } else {
                        // Null content skips the whole block, and a parse error is swallowed, so
                        // in either case the text stays empty.
                        content = doc.Subject;
                    }
                }
            }
            catch
            {

            }

            // Encoding comes before the three passes, so the anchors they insert stay as markup
            // while the tweet text itself cannot inject HTML.
            content = HttpUtility.HtmlEncode(content);
            
            // HASHTAGS
            content = hashtags(content);
            // REPLY
            content = reply(content);
            // HTTP
            content = http(content);

            #endregion
            return content;
        }

        private string hashtags(string content) {
            //Check formatting hashtag
            try
            {
                // The whole match is replaced by its leading whitespace and the tag words without
                // "#", separated by spaces and followed by one space.
                foreach (Match htMatch in Regex.Matches(content, @"(^|\s)((#[a-z\d-]+)|((^|\s)#[a-z\d]*[^\s.#^;?!:]))", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                {
                    // Split the hashtag
                    StringBuilder newHt = new StringBuilder();
                    // Example: "ver #Madrid hoy" matches " #Madrid"; group 1 is " " and the cutter
                    // yields "Madrid", so the text becomes "ver Madrid  hoy".
                    MatchCollection cutter = Regex.Matches(htMatch.Groups[2].Value, @"#([a-zA-Z\d-]+)");
                    for (int i = 0; i < cutter.Count; i++)
                    {
                        newHt.AppendFormat((i == 0) ? "{0}" : " {0}", cutter[i].Groups[1].Value);
                    }
                    newHt.Append(" ");

                    // string.Replace changes every copy of the matched text. The match collection
                    // was taken from the text before this loop began.
                    content = content.Replace(htMatch.Value, htMatch.Groups[1].Value + newHt.ToString());
                }
            }
            catch
            {

            }
            
            // Any regex error is swallowed, and the text is returned as it stood at that point.
            return content;
        }

        private string reply(string content)
        {
            try
            {
                // Matches RT as a whole word, together with the whitespace around it, at the
                // start, end or middle of the text.
                foreach (Match match in Regex.Matches(content, @"(?:\A|\s)RT(?:\Z|\s)", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                {
                    if (!match.Success)
                        continue;

                    string word = match.Groups[0].Value;

                    // The matched text, whitespace included, is used as the pattern and the anchor
                    // text. For example, "RT @ana" becomes "<a target=\"_blank\" title=\"Usuario:
                    // RT \">RT </a> @ana".
                    content = Regex.Replace(content, word, String.Format("<a target=\"_blank\" title=\"Usuario: {0}\">{0}</a> ", word));
                }
            }
            catch
            {

            }
            return content;
        }

        private string http(string content)
        {
           //Check formatting HTTP
            try
            {
                // Group 2 is the URL without the whitespace around it; the match also needs
                // whitespace or the end of the text right after the URL.
                foreach (Match match in Regex.Matches(content, @"(\s|^)((http://|https://)([\w_]+\.)*([\w_]+)([./][\w_]+)*)(\s|$)", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                {
                    if (!match.Success)
                        continue;

                    string url = match.Groups[2].Value;

                    // The lookbehind replaces only copies of the URL that start the text or follow
                    // whitespace, so a URL already inside an inserted href is not matched again.
                    content = Regex.Replace(content, @"(?<=\s|^)" + url, string.Format("<a target=\"_blank\" href=\"{0}\" style= \"color:#3b94d9;text-decoration: none;\">{0} </a> ", url));
                }
            }
            catch
            {

            }
            

            return content;
        }

        private string formatMedia(Document doc)
        {
            // Decoding follows the same content-type rules as formatTweet.
            JObject json;

            string content = string.Empty;

            try
            {
                if (doc.Content != null)
                {
                    switch (doc.MimeType)
                    {
                        case "application/json":
                            json = JObject.Parse(Encoding.ASCII.GetString(doc.Content));

                            break;
                        case "application/json; charset=utf-16":
                            json = JObject.Parse(Encoding.Unicode.GetString(doc.Content));

                            break;
                        default:
                            json = JObject.Parse(Encoding.ASCII.GetString(doc.Content));

                            break;
                    }

                    // Images from the quoted tweet's extended entities come first, then the
                    // tweet's own entities media. A null check is made at each level of the path
                    // before reading media.
                    if (json["quoted_status"] != null && json["quoted_status"]["extended_tweet"] != null && json["quoted_status"]["extended_tweet"]["extended_entities"] != null && json["quoted_status"]["extended_tweet"]["extended_entities"]["media"] != null)
                    {
                        foreach (JToken item in json["quoted_status"]["extended_tweet"]["extended_entities"]["media"])
                        {
                            // An item without media_url throws here. The catch below keeps the
                            // images gathered before that item.
                            string media = item["media_url"].Value<string>();
                            content = content + "<img class=\"htmlgen-timeline-item-media-image\" src=\"" + HttpUtility.HtmlAttributeEncode(media) + "\" />";
                        }
                    }

                    if (json["entities"] != null && json["entities"]["media"] != null)
                    {
                        foreach (JToken item in json["entities"]["media"])
                        {
                            string media = item["media_url"].Value<string>();
                            content = content + "<img class=\"htmlgen-timeline-item-media-image\" src=\"" + HttpUtility.HtmlAttributeEncode(media) + "\" />";
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // The line break is added only when at least one image was found, so a tweet without
            // media adds no extra space.
            if (content.Length > 0)
            {
                content = "<br />" + content;
            }
            return content;
        }

        /// <summary>
        /// Validate and manage if the size are bigger than allowed.
        /// </summary>
        /// <param name="strToValidate">The string to validate.</param>
        /// <returns></returns>
        private String ValidateLength(String strToValidate, int maxLength)
        {
            if (strToValidate.Length > 16)
            {
                strToValidate = strToValidate.Substring(0, 16) + "...";
            }
            return strToValidate;
        }
        #endregion

        #region Estado

        /// <summary>
        /// Establece el estado inicial del control
        /// </summary>
        /// <param name="savedState">Object que guarda el estado inicial</param>
        protected override void LoadViewState(object savedState)
        {
            // savedState is the three-slot array built by SaveViewState: base state in 0, editor
            // in 1, viewer in 2. Both methods must keep this order.
            if (savedState != null)
            {
                object[] allStates = (object[])savedState;
                if (allStates[0] != null)
                    base.LoadViewState(allStates[0]);

                // A slot is handed to the editor only when both the slot and the editor exist.
                if ((allStates[1] != null) && (this.Editor != null))
                    ((IStateManager)this.Editor).LoadViewState(allStates[1]);

                if ((allStates[2] != null) && (_viewer != null))
                    ((IStateManager)_viewer).LoadViewState(allStates[2]);
            }
        }

        /// <summary>
        /// Define el objeto ViewState como un sistema de almacenamiento en memoria
        /// </summary>
        protected override void TrackViewState()
        {
            // The editor and viewer already track from the constructor; here tracking also starts
            // for the control's own view state.
            base.TrackViewState();
            if (this.Editor != null)
                ((IStateManager)this.Editor).TrackViewState();

            if (_viewer != null)
                ((IStateManager)_viewer).TrackViewState();
        }

        /// <summary>
        /// Persiste los datos guardados en ViewState
        /// </summary>
        /// <returns>Object que guarda el estado inicial</returns>
        protected override object SaveViewState()
        {
            // A null slot means that part had no state or its object was null; LoadViewState skips
            // null slots.
            object[] allStates = new object[3];
            allStates[0] = base.SaveViewState();

            allStates[1] = (this.Editor != null) ? ((IStateManager)this.Editor).SaveViewState() : null;

            allStates[2] = (_viewer != null) ? ((IStateManager)_viewer).SaveViewState() : null;

            return allStates;
        }
        #endregion
    }
}

/*
 * Provides an ASP.NET server control that sends a Twitter reply, retweet or direct message through
 * Twitterizer and, when a transaction is loaded, records each successful send as a document and a
 * contact. CreateChildControls builds the OAuth tokens from TwitterTokens, verifies the account on
 * the first request, wires the send button and the template list, and then lays out the child
 * panels. Send chooses a path from SendType, which is kept in ViewState with TwitterStatusId,
 * SenderId and SUrl so that all four survive postbacks. OnPreRender merges the panel styles and
 * registers the client scripts. The ViewState overrides save and restore the tokens, the From
 * header and the templates in a four-slot array.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Drawing;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZALTEVAN.Comun.DataBase;
using ZALTEVAN.Comun.DataBase.EvolutionDbDoc;
using ZALTEVAN.Comun.DataBase.EvolutionDb;
using System.Collections.Generic;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.enums;
using System.ComponentModel;
using ZALTEVAN.Comun.Enumerator;
using Twitterizer;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{

    #region Twitter_Editor
    /// <summary>
    /// Markup inserted from the toolbox starts with the From header disabled, the send button and
    /// templates visible, and templates limited to the given extension under the given resource
    /// folder; InitializeTwitterAccount later replaces Templates.Extensions at run time.
    /// </summary>
    [System.Web.UI.ToolboxData("<{0}:Twitter_Editor runat=\"server\" Headers-From-Enabled=\"False\" SendButton-Visible=\"True\" Templates-Visible=\"True\" Templates-Extensions=\"txt\" Templates-ResourcesUrl=\"~/Resources/Templates\" width=\"100%\"></{0}:Twitter_Editor>")]
    [Designer(typeof(Twitter_EditorDesigner))]
    [DisplayName("Twitter_Editor")]
    [LocalizedDescription("ctlTwitter_Editor_Desc")]
    [ToolboxBitmap(typeof(Twitter_Editor), "Resources.Images.ico-twitter.bmp")]
    public class Twitter_Editor : Base_Editor, IStateManager
    {
        #region Variables
        /// <summary>
        /// The getters of the ViewState-backed properties below read ViewState, not these fields,
        /// so a value set on one request is read back from ViewState on the next.
        /// </summary>
        private decimal _TwitterStatusId;
        private decimal _SenderId;
        private TwitterResponseType _SendType;
        private string _SUrl;
        /// <summary>
        /// Rebuilt from TwitterTokens on every non-design request by InitializeTwitterAccount and
        /// never put in ViewState, so every Send path needs CreateChildControls to have run earlier
        /// in the same request.
        /// </summary>
        private OAuthTokens _OAuth;

        /// <summary>
        /// Set to true only by the explicit IStateManager.TrackViewState implementation; the
        /// protected TrackViewState override leaves it unchanged.
        /// </summary>
        private bool _isTrackingViewState;

        /// <summary>
        /// Created eagerly so that attribute-persisted sub-properties from markup can be filled in
        /// without a null check; the ViewState methods still check for null because the setter
        /// accepts any value.
        /// </summary>
        private TwitterTokens _TwitterTokens = new TwitterTokens();
        private HeadersBase _Headers = new HeadersBase();
        #endregion

        #region Properties
        /// <summary>
        /// Id of the status being answered or retweeted; it reads as zero until a value is set, and
        /// it is used as InReplyToStatusId and as the retweet target.
        /// </summary>
        [Browsable(false)]
        public decimal TwitterStatusId
        {
            get
            {
                // Each ViewState property uses its own zipped key, and the getter and setter must
                // use the same one or the stored value will never be found.
                if (ViewState[EvolutionLibrary.Traces.StringZipper.Zip("rXqjxLv38EmJiIZp3MhVrA")] != null)
                {
                    return (decimal)ViewState[EvolutionLibrary.Traces.StringZipper.Zip("rXqjxLv38EmJiIZp3MhVrA")];
                }
                return decimal.Zero;
            }
            set
            {
                _TwitterStatusId = value;
                ViewState[EvolutionLibrary.Traces.StringZipper.Zip("rXqjxLv38EmJiIZp3MhVrA")] = value;
            }
        }
        /// <summary>
        /// Recipient user id that SendDM sends to; it is also written into the saved document
        /// properties as the user id, and it reads as zero when unset.
        /// </summary>
        [Browsable(false)]
        public decimal SenderId
        {
            get
            {
                if (ViewState[EvolutionLibrary.Traces.StringZipper.Zip("YN04pW5ZBkmTq7rAFI5Jvg")] != null)
                {
                    return (decimal)ViewState[EvolutionLibrary.Traces.StringZipper.Zip("YN04pW5ZBkmTq7rAFI5Jvg")];
                }
                return decimal.Zero;
            }
            set
            {
                _SenderId = value;
                ViewState[EvolutionLibrary.Traces.StringZipper.Zip("YN04pW5ZBkmTq7rAFI5Jvg")] = value;
            }
        }

        /// <summary>
        /// When nothing is stored, Comment is returned, so Send falls back to the reply path until
        /// a type is set explicitly.
        /// </summary>
        [Browsable(false)]
        public TwitterResponseType SendType
        {
            get
            {
                if (ViewState[EvolutionLibrary.Traces.StringZipper.Zip("HHSWcYk5MkeJ7J_taXdAMg")] != null)
                {
                    return (TwitterResponseType)ViewState[EvolutionLibrary.Traces.StringZipper.Zip("HHSWcYk5MkeJ7J_taXdAMg")];
                }
                return TwitterResponseType.Comment;
            }
            set
            {
                _SendType = value;
                ViewState[EvolutionLibrary.Traces.StringZipper.Zip("HHSWcYk5MkeJ7J_taXdAMg")] = value;
            }
        }
        /// <summary>
        /// Appended by SendRT to the body text after another fixed string; when it is empty, only
        /// that fixed string is appended to the text.
        /// </summary>
        [Browsable(false)]
        public string SUrl
        {
            get
            {
                if (ViewState[EvolutionLibrary.Traces.StringZipper.Zip("c1trQsSHnUaAlpbqEn2Hfw")] != null)
                {
                    return (string)ViewState[EvolutionLibrary.Traces.StringZipper.Zip("c1trQsSHnUaAlpbqEn2Hfw")];
                }
                return string.Empty;
            }
            set
            {
                _SUrl = value;
                ViewState[EvolutionLibrary.Traces.StringZipper.Zip("c1trQsSHnUaAlpbqEn2Hfw")] = value;
            }
        }

        /// <summary>
        /// The four token values are copied into a new OAuthTokens on each request; their state is
        /// tracked and kept in slot 1 of the saved ViewState array.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [LocalizedDescription("ctlTwitter_Editor_TwitterTokens_Desc")]
        public TwitterTokens TwitterTokens
        {
            get
            {
                return _TwitterTokens;
            }
            set
            {
                _TwitterTokens = value;
            }
        }
        /// <summary>
        /// Only Headers.From is used here: its label and input box are laid out, its Text is set to
        /// the verified account name, and its state goes into slot 2 of the ViewState array.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Category("Evolution")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [LocalizedDescription("ctlTwitter_Editor_Headers_Desc")]
        public HeadersBase Headers
        {
            get
            {
                return _Headers;
            }
            set
            {
                _Headers = value;
            }
        }

        /// <summary>
        /// Any access to Controls calls EnsureChildControls, so touching the collection triggers
        /// CreateChildControls, and with it the OAuth setup and the event wiring, if they have not
        /// yet run.
        /// </summary>
        public override System.Web.UI.ControlCollection Controls
        {
            get
            {
                EnsureChildControls();
                return base.Controls;
            }
        }
        #endregion

        #region ChildControls
        /// <summary>
        /// In the designer only the styles are applied and no network call is made; at run time the
        /// credentials are built and the handlers are attached before the child controls are added,
        /// so postback events on the send button and template list find their handlers.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (this.DesignMode)
            {
                SetValues();
            }
            else
            {
                InitializeTwitterAccount();
                AsignarEventos();
            }

            #region ParentPanel
            // The root style is replaced with a fixed value each time the children are created, so
            // any inline style given to the control elsewhere is overwritten here.
            Style.Value = EvolutionLibrary.Traces.StringZipper.Zip("rMno9RzMekWzwIwqtk3PcA");
            #endregion

            #region Errors
            Controls.Add(ErrorLabel);
            #endregion

            #region ParametersPanel
            // The image URL is resolved against the assembly of the runtime type through
            // GetType(), so a subclass in another assembly would need the same embedded resource
            // name.
            LogoPanel.Attributes[EvolutionLibrary.Traces.StringZipper.Zip("K3D6zLmS506-F5JS34imyA")] = Page.ClientScript.GetWebResourceUrl(GetType(), EvolutionLibrary.Traces.StringZipper.Zip("Sf_RowftXUuYGhq3D5Aibg"));
            LogoPanel.Attributes[EvolutionLibrary.Traces.StringZipper.Zip("MXXLoKTWPkaM4sQA4pays_6LKS4aB9mMOBRQQQcCR0k")] = EvolutionLibrary.Traces.StringZipper.Zip("1Mf1ADAfQ0KvZIS072M3wQ");

            LogoPanel.Style[EvolutionLibrary.Traces.StringZipper.Zip("SLUSqAY3xkCaoetCDxNrlw")] = EvolutionLibrary.Traces.StringZipper.Zip("9UMKxRjk-ESHEpFZU3gmWw");
            LogoPanel.Style[EvolutionLibrary.Traces.StringZipper.Zip("T8GbzAleOUmI_gJ8E8mFdg")] = EvolutionLibrary.Traces.StringZipper.Zip("yrGEgOS9o0y8-bIzZ_fREg");
            ParametersPanel.Controls.Add(LogoPanel);

            // This zipped key and value pair is reused on the templates label, the parameters
            // panel, the body panel and the message label, so those elements share that style
            // setting.
            Headers.From.TitleLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("TyMrfOmrk0S6d0t8hx-61A")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");
            ParametersPanel.Controls.Add(Headers.From.TitleLabel);
            ParametersPanel.Controls.Add(Headers.From.InputBox);

            // When no label is configured, the localized default text followed by a fixed suffix
            // is shown instead.
            if (string.IsNullOrEmpty(Templates.Label))
            {
                TemplatesLabel.Text = Localizer.GetString("lblTemplates:") + EvolutionLibrary.Traces.StringZipper.Zip("soWCk7PPQkGKysrxdHmFPw");
            }
            else
            {
                TemplatesLabel.Text = Templates.Label;
            }
            TemplatesLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("TyMrfOmrk0S6d0t8hx-61A")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");
            ParametersPanel.Controls.Add(TemplatesLabel);
            // Gives the drop-down its localized first entry before it is added to the panel.
            Templates.SetDefaultText(Localizer.GetString("ctlTwitter_Editor.Templates.Item1"));
            ParametersPanel.Controls.Add(Templates.resourceDropDown);

            ParametersPanel.Style[EvolutionLibrary.Traces.StringZipper.Zip("8s-6WQslukiM_5mq5b0FFCg")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");

            Controls.Add(ParametersPanel);
            #endregion

            #region BodyPanel
            // Only the designer gets a fixed body width; at run time the text box keeps whatever
            // width it is otherwise given.
            if (this.DesignMode)
            {
                BodyTextBox.Width = new System.Web.UI.WebControls.Unit(EvolutionLibrary.Traces.StringZipper.Zip("RW44LpCmU0moyGtg584CBg"));
            }
            BodyPanel.Controls.Add(BodyTextBox);

            BodyPanel.Style[EvolutionLibrary.Traces.StringZipper.Zip("CtseUINuvEytdWzjG3IBOg")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");

            Controls.Add(BodyPanel);
            #endregion

            #region MsgLabel
            #region Style
            // The message label shares the key used on the other labels, plus two more style
            // entries whose keys also appear on the send button and counter label.
            MsgLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("TyMrfOmrk0S6d0t8hx-61A")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");
            MsgLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("T8GbzAleOUmI_gJ8E8mFdg")] = EvolutionLibrary.Traces.StringZipper.Zip("VfSC9J8BtEK-XTqYR3Cccw");
            MsgLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("SLUSqAY3xkCaoetCDxNrlw")] = EvolutionLibrary.Traces.StringZipper.Zip("TODSxYrnHUK_B2UAO1qWEw");
            #endregion
            Controls.Add(MsgLabel);
            #endregion

            #region ButtonPanel
            #region SendButton
            // The inner buttonControl is the control that is styled, added to the panel and given
            // the Click handler in AsignarEventos; the SendButton wrapper itself is not added.
            SendButton.buttonControl.Style[EvolutionLibrary.Traces.StringZipper.Zip("T8GbzAleOUmI_gJ8E8mFdg")] = EvolutionLibrary.Traces.StringZipper.Zip("gOyCFDcMPUyk-iBMHmtoZQ");
            SendButton.buttonControl.Style[EvolutionLibrary.Traces.StringZipper.Zip("3cueUAwCeEGa9x0pBpuhNQ")] = EvolutionLibrary.Traces.StringZipper.Zip("KvHX1AutqUmx9ji97pZomw");
            SendButton.buttonControl.Style[EvolutionLibrary.Traces.StringZipper.Zip("SLUSqAY3xkCaoetCDxNrlw")] = EvolutionLibrary.Traces.StringZipper.Zip("9UMKxRjk-ESHEpFZU3gmWw");
            ButtonPanel.Controls.Add(SendButton.buttonControl);
            #endregion
            #region CounterLabel
            // The ClientID of this label is passed, with the body box ClientID, to the
            // per-instance script block built in RegistrarStartUp.
            CounterLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("SLUSqAY3xkCaoetCDxNrlw")] = EvolutionLibrary.Traces.StringZipper.Zip("9UMKxRjk-ESHEpFZU3gmWw");
            CounterLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("T8GbzAleOUmI_gJ8E8mFdg")] = EvolutionLibrary.Traces.StringZipper.Zip("VfSC9J8BtEK-XTqYR3Cccw");
            CounterLabel.Style[EvolutionLibrary.Traces.StringZipper.Zip("3cueUAwCeEGa9x0pBpuhNQ")] = EvolutionLibrary.Traces.StringZipper.Zip("UXfxrRhZ-0KhYpRqBAGyQQ");
            ButtonPanel.Controls.Add(CounterLabel);
            #endregion
            Controls.Add(ButtonPanel);
            #endregion

            #region ButtonPanelSeparator
            // Added last, after the button panel, so the separator follows it in the rendered
            // output.
            Controls.Add(ButtonPanelSeparator);
            #endregion
        }

        /// <summary>
        /// Styles are merged here rather than at creation time, so changes made to the style
        /// properties during postback events still take effect; the script include and blocks are
        /// registered before base.OnPreRender runs.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            SetValues();
            RegistrarScript(EvolutionLibrary.Traces.StringZipper.Zip("HGntgeZ_5E6B9pj9mOD-mw"));
            RegistrarStartUp();
            base.OnPreRender(e);
        }
        #endregion

        #region Metodos privados

        /// <summary>
        /// Style.MergeWith copies only the properties that are not already set on the target, so
        /// any value already set directly on a panel's ControlStyle wins over ButtonPanelStyle,
        /// ParametersPanelStyle or BodyPanelStyle.
        /// </summary>
        protected override void SetValues()
        {
            base.SetValues();

            #region ButtonPanel
            #region Style
            ButtonPanel.ControlStyle.MergeWith(ButtonPanelStyle);
            #endregion
            #endregion
            #region ParametersPanel
            #region Style
            ParametersPanel.ControlStyle.MergeWith(ParametersPanelStyle);
            #endregion
            #endregion
            #region BodyPanel
            #region Style
            BodyPanel.ControlStyle.MergeWith(BodyPanelStyle);
            #endregion
            #endregion

        }
        #endregion


        #region AsignarEventos
        /// <summary>
        /// Event handlers are not persisted across requests, so they are attached again on every
        /// non-design request through CreateChildControls.
        /// </summary>
        private void AsignarEventos()
        {
            SendButton.buttonControl.Click += new System.EventHandler(this.SendButton_Click);
            Templates.SelectedIndexChanged += new System.EventHandler(this.ListaRecursos_SelectedIndexChanged);
        }
        #endregion

        #region Send
        /// <summary>
        /// Empty text returns false without calling the API and without changing any label; Comment
        /// and any unlisted SendType value both go to SendResponse.
        /// </summary>
        public override bool Send()
        {
            if (this.Text.Length > 0)
            {
                switch (SendType)
                {
                    case (TwitterResponseType.Comment):
                        {
                            return SendResponse();
                        }
                    case (TwitterResponseType.RT):
                        {
                            return SendRT();
                        }
                    case (TwitterResponseType.DM):
                        {
                            return SendDM();
                        }
                    default:
                        {
                            return SendResponse();
                        }
                }
            }
            return false;
        }
        #endregion

        #region Métodos propios
        /// <summary>
        /// Posts the text as a reply to TwitterStatusId and returns true only on the success path.
        /// API failures and any exception, including one raised while saving the records, end in
        /// ErrorMessageSet and return false.
        /// </summary>
        public bool SendResponse()
        {
            TwitterResponse<TwitterStatus> result;
            StatusUpdateOptions options;

            // Clears the last error before the attempt, so a later read reflects only this send.
            SetLastErrorMessage(string.Empty);
            try
            {

                options = new StatusUpdateOptions();
                options.InReplyToStatusId = TwitterStatusId;
                options.EnableDMCommands = true;
                options.FailDMCommands = false;

                // The returned status object feeds the document properties below, so the success
                // branch relies on ResponseObject and its User being filled in.
                result = TwitterStatus.Update(this._OAuth, this.Text, options);

                if (result.Result == RequestResult.Success)
                {
                    // Without a loaded transaction that has a positive id, nothing is saved, yet
                    // the send is still reported as a success and the text is cleared.
                    if (EvolutionLibrary.Gestion.IsLoaded && EvolutionLibrary.Gestion.Transaccion.IdTransaccion > 0)
                    {
                        //Documento
                        ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document oDocument = new Document(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("3ipvWr1JI0a9auDRWUfYrg")].ToString());
                        // Subject is taken from this.Text before it is cleared at the end of the
                        // success branch; moving the clear earlier would save an empty subject and
                        // an empty contact text.
                        oDocument.MimeType = EvolutionLibrary.Traces.StringZipper.Zip("IU0x8pd6kU-uSUx6Ih-ldw");
                        oDocument.Subject = this.Text;
                        oDocument.CreatedOn = System.DateTime.Now;
                        oDocument.ModifiedOn = oDocument.CreatedOn;
                        oDocument.Content = null;
                        // The properties come from the status returned by the API, not from local
                        // values: its creation date, status id, user id, screen name, profile
                        // image location and text, plus one fixed key and value pair.
                        oDocument.Properties = new Dictionary<string, string> {
                            { EvolutionLibrary.Traces.StringZipper.Zip("IsMUMMnxvk2fisIuM-5JuA"), result.ResponseObject.CreatedDate.ToString()  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("3keh8m5cc0KlwJpJveTKgg"), result.ResponseObject.Id.ToString()  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("8masfisYWUOvbezzMX501A"), result.ResponseObject.User.Id.ToString()  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("sCL-ejEuY0q7-m-nr5RUwg"), result.ResponseObject.User.ScreenName  },
							{ EvolutionLibrary.Traces.StringZipper.Zip("xBhzLi7BgkeaYd4RMo5e9Q"), result.ResponseObject.User.ProfileImageLocation  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("xjQ59ZVzS0S80Ub0lTFgeQ"), result.ResponseObject.Text  },
							{ EvolutionLibrary.Traces.StringZipper.Zip("kvdLe2ZfPUSTTOGXdEerdw"), EvolutionLibrary.Traces.StringZipper.Zip("_NSvJHfhJ0OguWYlOTxZyw") }
						};

                        // Saving first gives the document its IdDocument, which the contact below
                        // is loaded with.
                        oDocument.Save();

                        //Contacto
                        ZALTEVAN.Comun.DataBase.EvolutionDb.ContactoDoc oContacto = new ContactoDoc(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("IB0zdS-V50qLQ7KOXW5wLQ")].ToString());
                        DateTime now = System.DateTime.Now;
                        // The contact is loaded with -1 as its first argument and the new document
                        // id, subject, transaction id and agent session id, the current time in
                        // three places, the document type, the Twitter channel, the returned
                        // screen name and the sent text.
                        oContacto.Load(-1,
                                        oDocument.IdDocument,
                                        oDocument.Subject,
                                        EvolutionLibrary.Gestion.Transaccion.IdTransaccion,
                                        EvolutionLibrary.Gestion.Agente.Sesion.IdSesionAgente,
                                        0,
                                        0,
                                        0,
                                        0,
                                        0,
                                        now,
                                        now,
                                        now,
                                        ETipoContacto.Documento,
                                        ESentidoContacto.Entrante,
                                        ECanal.Twitter,
                                        false,
                                        result.ResponseObject.User.ScreenName,
                                        string.Empty,
                                        this.Text,
                                        0,
                                        string.Empty);
                        oContacto.AltaContactoDoc();
                        // IdContacto still being -1 after AltaContactoDoc means no contact was
                        // created; throwing sends control to the catch, so the method returns
                        // false even though the status is already published.
                        if (oContacto.IdContacto == -1)
                        {
                            throw new System.Exception(Localizer.GetString("ctlTwitter_Editor.Error.CrearContacto"));
                        }
                    }
                    this.Text = string.Empty;
                    this.MsgLabelText = string.Format(Localizer.GetString("ctlTwitter_Editor.Correcto"));
                    this.MsgLabelVisible = true;
                    this.ErrorLabelText = string.Empty;
                    this.ErrorLabelVisible = false;
                    return true;
                }
                else
                {
                    string message = string.Empty;
                    // For a rate-limited call, the reset time is converted to local time and
                    // appended after a fixed string, giving the user the error text and the reset
                    // time together.
                    if (result.Result == RequestResult.RateLimited)
                    {
                        message = result.ErrorMessage + EvolutionLibrary.Traces.StringZipper.Zip("0yE4ySGXtUKY6qM9Cj3l4w") + result.RateLimiting.ResetDate.ToLocalTime().ToString();
                    }
                    else
                    {
                        message = result.ErrorMessage;
                    }
                    // The localized error text plus a zipped suffix is the format string, with the
                    // message as its argument; a null message is replaced by the localized
                    // Desconocido text.
                    ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), message ?? Localizer.GetString("Desconocido")));
                }
            }
            catch (Exception ex)
            {
                ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), ex.Message ?? Localizer.GetString("Desconocido")));
            }
            return false;
        }
        /// <summary>
        /// Sends the text as a direct message to SenderId. Unlike the reply path, the saved
        /// properties use local values: the local creation time, SenderId as the user id, the text,
        /// and empty strings for the status id, screen name and image.
        /// </summary>
        public bool SendDM()
        {

            TwitterResponse<TwitterDirectMessage> result;
            OptionalProperties options;
            SetLastErrorMessage(string.Empty);
            try
            {
                options = new OptionalProperties();
                // No reply id is passed here; TwitterStatusId plays no part in a direct message.
                result = TwitterDirectMessage.Send(this._OAuth, this.SenderId, this.Text, options);
                if (result.Result == RequestResult.Success)
                {
                    if (EvolutionLibrary.Gestion.IsLoaded && EvolutionLibrary.Gestion.Transaccion.IdTransaccion > 0)
                    {
                        //Documento
                        ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document oDocument = new Document(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("3ipvWr1JI0a9auDRWUfYrg")].ToString());
                        oDocument.MimeType = EvolutionLibrary.Traces.StringZipper.Zip("IU0x8pd6kU-uSUx6Ih-ldw");
                        oDocument.Subject = this.Text;
                        oDocument.CreatedOn = System.DateTime.Now;
                        oDocument.ModifiedOn = oDocument.CreatedOn;
                        oDocument.Content = null;
                        oDocument.Properties = new Dictionary<string, string> {
                            { EvolutionLibrary.Traces.StringZipper.Zip("IsMUMMnxvk2fisIuM-5JuA"), oDocument.CreatedOn.ToString()  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("3keh8m5cc0KlwJpJveTKgg"), string.Empty  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("8masfisYWUOvbezzMX501A"), this.SenderId.ToString()  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("sCL-ejEuY0q7-m-nr5RUwg"), string.Empty  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("xBhzLi7BgkeaYd4RMo5e9Q"), string.Empty  },
                            { EvolutionLibrary.Traces.StringZipper.Zip("xjQ59ZVzS0S80Ub0lTFgeQ"), Text  },
							{ EvolutionLibrary.Traces.StringZipper.Zip("kvdLe2ZfPUSTTOGXdEerdw"), EvolutionLibrary.Traces.StringZipper.Zip("_NSvJHfhJ0OguWYlOTxZyw") }
						};

                        oDocument.Save();


                        //Contacto
                        ZALTEVAN.Comun.DataBase.EvolutionDb.ContactoDoc oContacto = new ContactoDoc(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("IB0zdS-V50qLQ7KOXW5wLQ")].ToString());
                        DateTime now = System.DateTime.Now;
                        // Loaded like the reply contact except that the screen name argument is
                        // empty, because only SenderId is known on this path.
                        oContacto.Load(-1,
                                        oDocument.IdDocument,
                                        oDocument.Subject,
                                        EvolutionLibrary.Gestion.Transaccion.IdTransaccion,
                                        EvolutionLibrary.Gestion.Agente.Sesion.IdSesionAgente,
                                        0,
                                        0,
                                        0,
                                        0,
                                        0,
                                        now,
                                        now,
                                        now,
                                        ETipoContacto.Documento,
                                        ESentidoContacto.Entrante,
                                        ECanal.Twitter,
                                        false,
                                        string.Empty,
                                        string.Empty,
                                        Text,
                                        0,
                                        string.Empty);
                        oContacto.AltaContactoDoc();
                        if (oContacto.IdContacto == -1)
                        {
                            throw new System.Exception(Localizer.GetString("ctlTwitter_Editor.Error.CrearContacto"));
                        }
                    }
                    this.Text = string.Empty;
                    MsgLabelText = string.Format(Localizer.GetString("ctlTwitter_Editor.Correcto"));
                    MsgLabelVisible = true;
                    ErrorLabelText = string.Empty;
                    ErrorLabelVisible = false;
                    return true;
                }
                else
                {
                    string message = string.Empty;
                    if (result.Result == RequestResult.RateLimited)
                    {
                        message = result.ErrorMessage + EvolutionLibrary.Traces.StringZipper.Zip("0yE4ySGXtUKY6qM9Cj3l4w") + result.RateLimiting.ResetDate.ToLocalTime().ToString();
                    }
                    else
                    {
                        message = result.ErrorMessage;
                    }
                    ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), message ?? Localizer.GetString("Desconocido")));
                }
            }
            catch (Exception ex)
            {
                ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), ex.Message ?? Localizer.GetString("Desconocido")));
            }
            return false;
        }
        /// <summary>
        /// Posts the text with SUrl appended as a reply to TwitterStatusId, then retweets
        /// TwitterStatusId. The document and contact are saved from the update's response, not from
        /// the retweet's.
        /// </summary>
        public bool SendRT()
        {
            TwitterResponse<TwitterStatus> result;
            StatusUpdateOptions options;
            TwitterResponse<TwitterStatus> resultRT;
            RetweetsOptions optionsRT;
            SetLastErrorMessage(string.Empty);
            try
            {
                options = new StatusUpdateOptions();
                options.InReplyToStatusId = TwitterStatusId;
                options.EnableDMCommands = true;
                options.FailDMCommands = false;

                // The retweet is sent only after the status update has succeeded, so a failed
                // update sends nothing more.
                result = TwitterStatus.Update(this._OAuth, this.Text + EvolutionLibrary.Traces.StringZipper.Zip("xlaOsNaPcU6t4q9WP8TqJQ") + SUrl, options);

                // Pre-set to Unknown so that when the update fails and the retweet is skipped, the
                // success check below is false and control falls through to the error path.
                resultRT = new TwitterResponse<TwitterStatus>();
                resultRT.Result = RequestResult.Unknown;
                optionsRT = new RetweetsOptions();
                if (result.Result == RequestResult.Success)
                {
                    resultRT = TwitterStatus.Retweet(this._OAuth, TwitterStatusId, optionsRT);
                    // The raw retweet response is written to the trace log whatever its result.
                    EvolutionLibrary.Traces.Logger.Trace(resultRT.Content);
                }
                // Success requires both the retweet and the status update to succeed.
                if (resultRT.Result == RequestResult.Success)
                {
                    if (result.Result == RequestResult.Success)
                    {
                        if (EvolutionLibrary.Gestion.IsLoaded && EvolutionLibrary.Gestion.Transaccion.IdTransaccion > 0)
                        {
                            //Documento
                            ZALTEVAN.Comun.DataBase.EvolutionDbDoc.Document oDocument = new Document(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("3ipvWr1JI0a9auDRWUfYrg")].ToString());
                            oDocument.MimeType = EvolutionLibrary.Traces.StringZipper.Zip("IU0x8pd6kU-uSUx6Ih-ldw");
                            // The subject is the bare body text, while the text property below
                            // comes from the API response and so includes the appended string and
                            // SUrl.
                            oDocument.Subject = this.Text;
                            oDocument.CreatedOn = System.DateTime.Now;
                            oDocument.ModifiedOn = oDocument.CreatedOn;
                            oDocument.Content = null;
                            oDocument.Properties = new Dictionary<string, string> {
                                { EvolutionLibrary.Traces.StringZipper.Zip("IsMUMMnxvk2fisIuM-5JuA"), result.ResponseObject.CreatedDate.ToString()  },
                                { EvolutionLibrary.Traces.StringZipper.Zip("3keh8m5cc0KlwJpJveTKgg"), result.ResponseObject.Id.ToString()  },
                                { EvolutionLibrary.Traces.StringZipper.Zip("8masfisYWUOvbezzMX501A"), result.ResponseObject.User.Id.ToString()  },
                                { EvolutionLibrary.Traces.StringZipper.Zip("sCL-ejEuY0q7-m-nr5RUwg"), result.ResponseObject.User.ScreenName  },
							    { EvolutionLibrary.Traces.StringZipper.Zip("xBhzLi7BgkeaYd4RMo5e9Q"), result.ResponseObject.User.ProfileImageLocation  },
                                { EvolutionLibrary.Traces.StringZipper.Zip("xjQ59ZVzS0S80Ub0lTFgeQ"), result.ResponseObject.Text  },
							    { EvolutionLibrary.Traces.StringZipper.Zip("kvdLe2ZfPUSTTOGXdEerdw"), EvolutionLibrary.Traces.StringZipper.Zip("_NSvJHfhJ0OguWYlOTxZyw") }
						    };

                            oDocument.Save();

                            //Contacto
                            ZALTEVAN.Comun.DataBase.EvolutionDb.ContactoDoc oContacto = new ContactoDoc(ConfigurationManager.ConnectionStrings[EvolutionLibrary.Traces.StringZipper.Zip("IB0zdS-V50qLQ7KOXW5wLQ")].ToString());
                            DateTime now = System.DateTime.Now;
                            oContacto.Load(-1,
                                            oDocument.IdDocument,
                                            oDocument.Subject,
                                            EvolutionLibrary.Gestion.Transaccion.IdTransaccion,
                                            EvolutionLibrary.Gestion.Agente.Sesion.IdSesionAgente,
                                            0,
                                            0,
                                            0,
                                            0,
                                            0,
                                            now,
                                            now,
                                            now,
                                            ETipoContacto.Documento,
                                            ESentidoContacto.Entrante,
                                            ECanal.Twitter,
                                            false,
                                            string.Empty,
                                            string.Empty,
                                            Text,
                                            0,
                                            string.Empty);
                            oContacto.AltaContactoDoc();
                            if (oContacto.IdContacto == -1)
                            {
                                throw new System.Exception(Localizer.GetString("ctlTwitter_Editor.Error.CrearContacto"));
                            }
                        }
                        this.Text = string.Empty;
                        this.MsgLabelText = string.Format(Localizer.GetString("ctlTwitter_Editor.Correcto"));
                        this.MsgLabelVisible = true;
                        this.ErrorLabelText = string.Empty;
                        this.ErrorLabelVisible = false;
                        return true;
                    }
                }
                // Reached when either call failed; the message and rate-limit reset time come from
                // the call that failed.
                TwitterResponse<TwitterStatus> failedResult = result.Result == RequestResult.Success ? resultRT : result;
                // For example, if the update succeeds and the retweet returns RateLimited,
                // failedResult is resultRT and the message ends with the retweet's reset time,
                // while the update stays published.
                string message = string.Empty;
                if (failedResult.Result == RequestResult.RateLimited)
                {
                    message = failedResult.ErrorMessage + EvolutionLibrary.Traces.StringZipper.Zip("0yE4ySGXtUKY6qM9Cj3l4w") + failedResult.RateLimiting.ResetDate.ToLocalTime().ToString();
                }
                else
                {
                    message = failedResult.ErrorMessage;
                }
                ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), message ?? Localizer.GetString("Desconocido")));
            }
            catch (Exception ex)
            {
                ErrorMessageSet(string.Format(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("A-Z8CRb-5UqWs1u9sZ3c7g"), ex.Message ?? Localizer.GetString("Desconocido")));
            }
            return false;
        }
        /// <summary>
        /// The bool returned by Send is ignored here; the outcome reaches the user only through the
        /// message and error labels that the send paths set.
        /// </summary>
        protected override void SendButton_Click(object sender, EventArgs e)
        {
            this.Send();
        }

        /// <summary>
        /// Appends the selected template value to the existing text with nothing between them, so
        /// choosing two templates in turn puts both bodies one after the other.
        /// </summary>
        protected void ListaRecursos_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Text += Templates.GetSelectedValue();
        }
        #endregion

        #region Metodos Internos
        /// <summary>
        /// Runs on every non-design request: it re-enables the send button, sets the template
        /// extensions and rebuilds the OAuth tokens. Credentials are verified only on the first
        /// GET; on a postback the From text comes from restored ViewState and the button stays
        /// enabled.
        /// </summary>
        internal void InitializeTwitterAccount()
        {
            TwitterResponse<TwitterUser> vuser;

            try
            {
                SendButton.buttonControl.Enabled = true;
                // This replaces any Templates.Extensions value set in markup, such as the
                // extension in the toolbox default.
                Templates.Extensions = EvolutionLibrary.Traces.StringZipper.Zip("8cEvyRZ6CE2LW42B0IsBvA");

                this._OAuth = new Twitterizer.OAuthTokens();
                _OAuth.AccessToken = this.TwitterTokens.AccessToken;
                _OAuth.AccessTokenSecret = this.TwitterTokens.AccessTokenSecret;
                _OAuth.ConsumerKey = this.TwitterTokens.ConsumerKey;
                _OAuth.ConsumerSecret = this.TwitterTokens.ConsumerSecret;


                if (!this.Page.IsPostBack)
                {
                    // A failed verification, rate-limited or not, is turned into an exception, so
                    // the failure handling happens in one place in the catch below.
                    vuser = TwitterAccount.VerifyCredentials(this._OAuth);

                    if (vuser.Result == RequestResult.Success)
                    {
                        this.Headers.From.Text = vuser.ResponseObject.Name;
                    }
                    else
                    {
                        string mensaje = string.Empty;
                        if (vuser.Result == RequestResult.RateLimited)
                        {
                            mensaje = vuser.ErrorMessage + EvolutionLibrary.Traces.StringZipper.Zip("0yE4ySGXtUKY6qM9Cj3l4w") + vuser.RateLimiting.ResetDate.ToLocalTime().ToString();
                        }
                        else
                        {
                            mensaje = vuser.ErrorMessage;
                        }
                        throw new Exception(mensaje);
                    }
                }

            }
            catch (Exception ex)
            {
                // On failure the From header shows a fixed text, the error is shown, and sending
                // is disabled for this request.
                Headers.From.Text = EvolutionLibrary.Traces.StringZipper.Zip("LzGSjyd0UkqhZRDt3-wEZw");
                // A null exception message is replaced by another fixed string before it is
                // formatted.
                ErrorLabelText = string.Format(EvolutionLibrary.Traces.StringZipper.Zip("weqgiQODVEeNATo58rEf_Q"), ex.Message ?? EvolutionLibrary.Traces.StringZipper.Zip("MPEDVaV_QE-S1VhNnyNgXw"));
                ErrorLabelVisible = true;
                SendButton.buttonControl.Enabled = false;
            }

        }
        /// <summary>
        /// Asigna Texto + al Mensaje y activa los mostrar el Error
        /// </summary>
        /// <param name="error">Mensaje</param>
        private void ErrorMessageSet(string error)
        {
            // The full error is stored as the last error message and written to the trace error
            // log, while only the text passed in is shown in the error label.
            this.SetLastErrorMessage(Localizer.GetString("ctlTwitter_Editor.Error") + EvolutionLibrary.Traces.StringZipper.Zip("_-DcN49Pd0CM9L1wZ28NCA") + error + EvolutionLibrary.Traces.StringZipper.Zip("_-DcN49Pd0CM9L1wZ28NCA"));
            EvolutionLibrary.Traces.Error(error);
            ErrorLabelText = error;
            ErrorLabelVisible = true;
            // Hiding the success label here keeps only one of the two labels visible after each
            // attempt.
            MsgLabelText = string.Empty;
            MsgLabelVisible = false;
        }
        /// <summary>
        /// Carga los Script necesarios
        /// </summary>
        /// <param name="script">Fichero Resource</param>
        private void RegistrarScript(string script)
        {
            // The resource is looked up in the assembly of the runtime type, the same way as the
            // logo image.
            string scriptUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(), script);
            // The resource name is the registration key, so several editors on one page produce a
            // single script include.
            Page.ClientScript.RegisterClientScriptInclude(script, scriptUrl);
        }
        /// <summary>
        /// Registers two script blocks: one under a fixed key per type, emitted once per page
        /// however many editors it holds, and one keyed by this ClientID plus a suffix, carrying
        /// this instance's body box and counter label client IDs.
        /// </summary>
        private void RegistrarStartUp()
        {
            StringBuilder _startupScriptBuilder = new StringBuilder();

            _startupScriptBuilder.AppendFormat(EvolutionLibrary.Traces.StringZipper.Zip("BIsf57K4Ck2GaL-t-TlgdQ"));
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), EvolutionLibrary.Traces.StringZipper.Zip("zqqk_0Ma8kydAOFBknYr0w"), _startupScriptBuilder.ToString());

            // Clearing lets the same builder hold the per-instance block, which is formatted with
            // the two client IDs.
            _startupScriptBuilder.Clear();
            _startupScriptBuilder.AppendFormat(EvolutionLibrary.Traces.StringZipper.Zip("tWyWYjqLl02vUQYkQAUsvirHt2eY0npU_wD2bicRCb0"), BodyTextBox.ClientID, CounterLabel.ClientID);
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), this.ClientID + EvolutionLibrary.Traces.StringZipper.Zip("GCVKVY_yH0WT1Ic4morHOQ"), _startupScriptBuilder.ToString());
        }
        #endregion

        #region ViewState
        /// <summary>
        /// Indica si el rastreo de estado está habilitado, como está implementado IStateManager.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            // Reports only the flag set through the explicit interface method.
            get { return _isTrackingViewState; }
        }
        /// <summary>
        /// Proporciona la funcionalidad para rastrear cambios hechos por el control de servidor y hacer que se actualicen en el objeto StateBag del control de servidor.
        /// </summary>
        protected override void TrackViewState()
        {
            // The sub-objects must begin tracking along with the control so that their later
            // changes are included in what SaveViewState collects for slots 1 to 3.
            base.TrackViewState();

            if (TwitterTokens != null)
                ((IStateManager)TwitterTokens).TrackViewState();

            if (this.Headers != null && this.Headers.From != null)
                ((IStateManager)this.Headers.From).TrackViewState();
            if (this.Templates != null)
                ((IStateManager)this.Templates).TrackViewState();
        }
        /// <summary>
        /// Proporciona la funcionalidad para rastrear cambios hechos por el control de servidor y hacer que se actualicen en el objeto StateBag del control de servidor.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            // Reached only through an IStateManager reference; it sets the tracking flag and then
            // tracks the same three sub-objects as the protected override.
            _isTrackingViewState = true;
            base.TrackViewState();
            if (TwitterTokens != null)
                ((IStateManager)TwitterTokens).TrackViewState();

            if (this.Headers != null && this.Headers.From != null)
                ((IStateManager)this.Headers.From).TrackViewState();
            if (this.Templates != null)
                ((IStateManager)this.Templates).TrackViewState();
        }
        /// <summary>
        /// Guarda el estado del servidor de los cambios que se han producido en el control de servidor desde el momento en el que se produjo el seguimiento del estado de la página en el servidor.
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            // Slot layout: 0 holds the base state, 1 the tokens, 2 the From header and 3 the
            // templates. Both load methods read these same indexes, so adding a slot means
            // changing the array size and all four save and load methods together.
            object[] myState = new object[4];

            myState[0] = base.SaveViewState();
            myState[1] = this.TwitterTokens != null ? ((IStateManager)this.TwitterTokens).SaveViewState() : null;            
            myState[2] = this.Headers != null && this.Headers.From != null ? ((IStateManager)this.Headers.From).SaveViewState() : null;
            myState[3] = this.Templates != null ? ((IStateManager)this.Templates).SaveViewState() : null;
            return myState;
        }
        /// <summary>
        /// Guarda el estado del servidor de los cambios que se han producido en el control de servidor desde el momento en el que se produjo el seguimiento del estado de la página en el servidor.
        /// </summary>
        /// <returns></returns>
        object IStateManager.SaveViewState()
        {
            object[] myState = new object[4];

            myState[0] = base.SaveViewState();
            myState[1] = this.TwitterTokens != null ? ((IStateManager)this.TwitterTokens).SaveViewState() : null;
            myState[2] = this.Headers != null && this.Headers.From != null ? ((IStateManager)this.Headers.From).SaveViewState() : null;
            myState[3] = this.Templates != null ? ((IStateManager)this.Templates).SaveViewState() : null;
            return myState;
        }
        /// <summary>
        /// Restaura información de estado guardada previamente, de modo que el objeto del control del servidor se pueda rellenar con los valores de estado.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            // A null saved state restores nothing; within the array, null slots and missing
            // sub-objects are skipped one by one.
            if (savedState != null)
            {
                object[] myState = (object[])savedState;

                if (myState[0] != null)
                {
                    base.LoadViewState(myState[0]);
                }
                if (myState[1] != null && TwitterTokens != null)
                {
                    ((IStateManager)TwitterTokens).LoadViewState(myState[1]);
                }
                if (myState[2] != null && this.Headers != null && this.Headers.From != null)
                {
                    ((IStateManager)this.Headers.From).LoadViewState(myState[2]);
                }
                if (myState[3] != null && this.Templates != null)
                {
                    ((IStateManager)this.Templates).LoadViewState(myState[3]);
                }
                // Copies the restored Text into the body box so the box shows the text restored
                // from ViewState; the explicit interface version below does not perform this copy.
                this.BodyTextBox.Text = this.Text;
            }
        }
        /// <summary>
        /// Restaura información de estado guardada previamente, de modo que el objeto del control del servidor se pueda rellenar con los valores de estado.
        /// </summary>
        /// <param name="savedState"></param>
        void IStateManager.LoadViewState(object savedState)
        {
            // Reads the same four-slot layout as the protected LoadViewState, but leaves
            // BodyTextBox unchanged.
            if (savedState != null)
            {
                object[] myState = (object[])savedState;

                if (myState[0] != null)
                {
                    base.LoadViewState(myState[0]);
                }
                if (myState[1] != null && TwitterTokens != null)
                {
                    ((IStateManager)TwitterTokens).LoadViewState(myState[1]);
                }
                if (myState[2] != null && this.Headers != null && this.Headers.From != null)
                {
                    ((IStateManager)this.Headers.From).LoadViewState(myState[2]);
                }
                if (myState[3] != null && this.Templates != null)
                {
                    ((IStateManager)this.Templates).LoadViewState(myState[3]);
                }
            }
        }

        #endregion

    }
    #endregion

}

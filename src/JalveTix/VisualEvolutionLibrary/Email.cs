/*
 * An ASP.NET server control that shows a stored email message and lets the user reply to it or
 * forward it. It switches between two presentations: a viewer and an editor. The viewer is built
 * from a button bar, a header list, attachment links and a body panel whose content comes from
 * DecryptViewer.aspx. The editor hosts HcEmail_Editor's inner editor, with this control's styles
 * copied onto it. CreateChildControls builds whichever presentation applies, and OnPreRender fills
 * headers, document properties and attachment links from the message that Viewer loads. The Reply,
 * Reply all and Forward handlers call ShowEditor and then prefill recipients, subject, quoted body
 * and attachments, while view state round-trips as a three-slot array for the control, Editor and
 * Viewer.
 */
namespace JalveTix.VisualEvolutionLibrary
{
	using JalveTix.EvolutionLibrary;
	using static JalveTix.EvolutionLibrary.Gestion.Transaccion;
	using JalveTix.EvolutionLibrary.Models;
	using JalveTix.VisualEvolutionLibrary.Base;
	using JalveTix.VisualEvolutionLibrary.I18n;
	using ZALTEVAN.Comun;
	using OpenPop.Mime;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Linq;
	using System.Net.Mail;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	/// <summary>
	/// This component is used to Show Emails on web.
	/// </summary>
	[ToolboxData("<{0}:Email runat=\"server\" Width=\"100%\" BodyPanelStyle_Height=\"300px\"\t\t\r\n\t\t\tViewer-OpenButton-Visible=\"False\"\r\n\t\t\tHeadersPanelsLabelStyle-Font-Bold=\"True\" HeadersPanelsLabelStyle-Width=\"10%\" HeadersPanelsValueStyle-Width=\"88%\"\r\n\t\t\tEditor-Attachments-ServerAttachments-Extensions=\"*\" Editor-Attachments-ServerAttachments-ResourcesUrl=\"~/Resources/attachments/\" Editor-Headers-From-Visible=\"False\" Editor-Headers-Bcc-Visible=\"False\" Editor-Templates-ResourcesUrl=\"~/Resources/templates\" Editor-Templates-Extensions=\"htm*,txt\"\r\n\t\t\t></{0}:Email>"),
	ToolboxBitmap(typeof(Email), "Resources.Images.ico-email.bmp"),
	DisplayName("Email"),
	Designer(typeof(Email_Designer))]
	[LocalizedDescription("ctlMailContentPanel")]
	public class Email : Base_Viewer
	{
		/// <summary>
		/// Child controls are created once per instance; those with EnableViewState false keep no
		/// content across postbacks, so their markup is set again on each request by
		/// CreateChildControls and OnPreRender.
		/// </summary>
		EmailHeaderPanel headerPanel = new EmailHeaderPanel { ID = ResourceDecoder.DecodeString(-507844056) };
		HtmlGenericControl InnerLinkPanel = new HtmlGenericControl(ResourceDecoder.DecodeString(-507867393)) { EnableViewState = false };
		Panel AttachmentPanel = new Panel { ID = ResourceDecoder.DecodeString(-507843898) };
		HtmlGenericControl InnerMessage = new HtmlGenericControl(ResourceDecoder.DecodeString(-507867393)) { EnableViewState = false };
		Panel MessagePanel = new Panel { ID = ResourceDecoder.DecodeString(-507867435) };
		HtmlGenericControl AttachmentLinks = new HtmlGenericControl(ResourceDecoder.DecodeString(-507864406)) { ID = ResourceDecoder.DecodeString(-507843856), EnableViewState = false };
		HtmlGenericControl MessageBody = new HtmlGenericControl(ResourceDecoder.DecodeString(-507843858)) { ID = ResourceDecoder.DecodeString(-507843949), EnableViewState = false };
		/// <summary>
		/// The three answer buttons are only added to the button bar when Viewer.SendEnabled is
		/// true, and they are rendered hidden with display none.
		/// </summary>
		protected Button ReplyButton = new Button { ID = PursuitIds.ReplyButton, Text = I18n.Localizer.GetString(PursuitTexts.ReplyButton_Text) };
		protected Button ReplyAllButton = new Button { ID = PursuitIds.ReplyAllButton, Text = I18n.Localizer.GetString(PursuitTexts.ReplyAllButton_Text) };
		protected Button ForwardButton = new Button { ID = PursuitIds.ForwardButton, Text = I18n.Localizer.GetString(PursuitTexts.Btn_Forward) };

		/// <summary>
		/// Editor and Viewer start tracking view state right away, so values set on them from
		/// markup are recorded and written out by SaveViewState; the three style properties start
		/// as empty Style objects that markup attributes then fill in.
		/// </summary>
		public Email()
			: base()
		{
			Presentation = EmailViewerPresentations.Viewer;
			Editor = new HcEmail_Editor();
			((IStateManager)Editor).TrackViewState();
			Viewer = new DocumentViewerEmail();
			((IStateManager)Viewer).TrackViewState();
			SetViewer_EmailHeaderPanelStyle(new Style());
			SetAttachPanelStyle(new Style());
			SetBodyPanelStyle(new Style());
		}

		/// <summary>
		/// Sets the display of the panel.
		/// If it is the default value EmailViewerPresentations.Viewer to see the email,
		/// and EmailViewerPresentations.Editor if you want to respond an email,
		/// becomes EmailViewerPresentations.Viewer
		/// </summary>
		[Browsable(true),
		LocalizedDescription("ctlSelectDesignViewViewerOrEditor"),
		Category("Layout")]
		public EmailViewerPresentations Presentation
		{
			// A missing ViewState entry reads as Viewer, so a freshly created control shows the
			// message.
			get { return ViewState["Presentation"] != null ? (EmailViewerPresentations)ViewState["Presentation"] : EmailViewerPresentations.Viewer; }
			set { ViewState["Presentation"] = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.Attribute),
		Category("Evolution"),
		Browsable(true),
		NotifyParentProperty(true), DefaultValue(0),
		LocalizedDescription("ctlEmailViewProperties")]
		public DocumentViewerEmail Viewer { get; set;}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.Attribute),
		Category("Evolution"),
		Browsable(true),
		NotifyParentProperty(true),
		LocalizedDescription("ctlEmailEditorViewer")]
		public HcEmail_Editor Editor { get; set;}

		[LocalizedDescription("ctlParameterEditorPanelStyle"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Styles"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true)]
		public Style Editor_ParametersPanelStyle
		{
			// Returns the inner editor's own Style object, so attributes set through this property
			// land directly on the editor.
			get { return this.Editor.editor.ParametersPanelStyle; }
		}

		[LocalizedDescription("ctlParametersPanelTextBoxStyle"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Styles"),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true)]
		public Style Editor_ParametersPanelInputStyle
		{
			get { return this.Editor.editor.ParametersPanelInputStyle; }
		}

		[LocalizedDescription("ctlHeaderViewerPanelStyle"),
		Category("Styles"),
		PersistenceMode(PersistenceMode.Attribute),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true)]
		public Style Viewer_EmailHeaderPanelStyle { get; private set; }
		/// <summary>
		/// Only the constructor calls this setter, giving the property a fresh Style before markup
		/// is applied.
		/// </summary>
		private void SetViewer_EmailHeaderPanelStyle(Style e)
		{
			this.Viewer_EmailHeaderPanelStyle = e; 
		}

		[LocalizedDescription("ctlAttachmentsPanelStyle"),
		Category("Styles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.Attribute),
		NotifyParentProperty(true)]
		public Style AttachPanelStyle { get; private set; }
		private void SetAttachPanelStyle(Style e)
		{
			this.AttachPanelStyle = e;
		}

		[PersistenceMode(PersistenceMode.Attribute),
		LocalizedDescription("ctlBodyEmailPanelStyle"),
		Category("Styles"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true)]
		public Style BodyPanelStyle { get; private set; }
		private void SetBodyPanelStyle(Style e)
		{
			this.BodyPanelStyle = e;
		}

		[Browsable(false)]
		public new Unit Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		[LocalizedDescription("ctlHeightMailViewingEditingArea"), Category("Layout"), DefaultValue("300px")]
		public Unit BodyPanelStyle_Height
		{
			// The height is kept in MessageBody's inline style rather than in ViewState; setting
			// "300px" writes style height:300px, and reading parses it back into a 300px Unit, or
			// Unit.Empty when none is set. Setting it also clears BodyPanelStyle.Height, so the
			// height comes only from the inline style.
			get { return this.MessageBody.Style["height"] != null ? new Unit(this.MessageBody.Style["height"]) : Unit.Empty; }
			set { this.MessageBody.Style["height"] = value.ToString(); BodyPanelStyle.Height = Unit.Empty; }
		}

		/// <summary>
		/// True while the editor is shown: ShowEditor sets it and ShowViewer clears it. It picks
		/// the editor branch in CreateChildControls and makes OnPreRender skip loading the message.
		/// </summary>
		private Boolean toNotReload
		{
			get { return ViewState["notReload"] != null ? (Boolean)ViewState["notReload"] : false; }
			set { ViewState["notReload"] = value; }
		}

		public override ControlCollection Controls
		{
			// Ensures the child tree exists before any access, so calls like Controls.Clear in
			// ShowEditor act on the built controls.
			get { EnsureChildControls(); return base.Controls; }
		}

		protected override void CreateChildControls()
		{
			/****create the control only to design time. The control hasn't data to show*/
			if (DesignMode)
				SetHeaderValues(this.Viewer.DocumentHeadersVisible, this.Viewer.DocumentPropertiesVisible, null);

			// At design time Presentation chooses the branch; at run time only toNotReload
			// decides, so a postback with the editor open rebuilds the editor.
			if ((DesignMode && Presentation == EmailViewerPresentations.Viewer) ||
				(!DesignMode && !toNotReload))
			{
				// At run time the button and Cancel handlers are wired here; the panel styles are
				// applied later by SetInitValues in OnPreRender.
				if (DesignMode)
					SetInitValues();
				else
					RegisterEvents();

				/****panel for the error label*/
				Controls.Add(ErrorLabel);

				/****fix style components*/
				Viewer.OpenButton.buttonControl.Style["display"] = "none";
				// The open button is still rendered but hidden through CSS.
				Viewer.OpenButton.buttonControl.CssClass = EmailViewerCss.Button;
				ButtonPanel.Controls.Add(Viewer.OpenButton.buttonControl);
				Viewer.TreatedButton.VisibilityOverride = Viewer.IdDocument;
				Viewer.TreatedButton.buttonControl.CssClass = EmailViewerCss.Button;
				// An IdDocument of -1 means the message comes from ContactoInicial.Document (see
				// OnPreRender). In that case the treated button is rendered but hidden by CSS;
				// otherwise its Visible flag is set to false.
				if (Viewer.IdDocument == -1)
				{
					Viewer.TreatedButton.buttonControl.Style["display"] = "none";
				}
				else
				{
					Viewer.TreatedButton.Visible = false;
				}
				ButtonPanel.Controls.Add(Viewer.TreatedButton.buttonControl);

				/****send email Panel and controls*/
				if (Viewer.SendEnabled)
				{
					ReplyButton.Style["display"] = "none";
					ReplyButton.CssClass = EmailViewerCss.Button;
					ButtonPanel.Controls.Add(ReplyButton);

					ReplyAllButton.CssClass = EmailViewerCss.Button;
					ReplyAllButton.Style["display"] = "none";
					ButtonPanel.Controls.Add(ReplyAllButton);

					ForwardButton.CssClass = EmailViewerCss.Button;
					ForwardButton.Style["display"] = "none";
					ButtonPanel.Controls.Add(ForwardButton);
				}

				/****add panels*/
				Controls.Add(ButtonPanel);
				Controls.Add(ButtonPanelSeparator);
				Controls.Add(headerPanel);
				Controls.Add(InnerLinkPanel);
				Controls.Add(DocumentPanel);
				Controls.Add(HeaderPanelSeparator);
				AttachmentPanel.Controls.Add(AttachmentLinks);
				Controls.Add(AttachmentPanel);
				Controls.Add(InnerMessage);
				MessagePanel.Controls.Add(this.MessageBody);
				Controls.Add(MessagePanel);

				/****add panel headers label*/
				if (DesignMode)
				{
					if (this.Viewer.EmailHeadersVisible)
					{
						// At design time the header list shows sample addresses from
						// Email_Designer and the current time, since no message is loaded.
						AddHeaderValue(this.Viewer.FromLabel, Email_Designer.FromAddress);
						AddHeaderValue(this.Viewer.ToLabel, Email_Designer.ToAddress);
						AddHeaderValue(this.Viewer.CcLabel, Email_Designer.CcAddress);
						AddHeaderValue(this.Viewer.CreatedOnLabel, DateTime.Now);
						AddHeaderValue(this.Viewer.SubjectLabel, I18n.Localizer.GetString(PursuitTexts.SubjectLabel_Text));
					}
					base.SetHeaderValues(this.Viewer.DocumentHeadersVisible, this.Viewer.DocumentPropertiesVisible, null);
				}

				/****add script*/
				AttachmentLinks.InnerHtml = "<script type=\"text/javascript\" src=\"" + this.Page.ClientScript.GetWebResourceUrl(GetType(), "JalveTix.VisualEvolutionLibrary.Resources.Images.uns.js") + "\" ></script>";

				/****create attachment list with link*/
				if (DesignMode)
				{
					AttachmentLinks.InnerHtml += string.Format("<div style=\"float:left\" > - {0} -</div>",
						I18n.Localizer.GetString(PursuitTexts.AttachmentsLabel_Text));
				}

				/****label for error/body image*/
				if (DesignMode)
				{
					this.MessageBody.InnerHtml =  I18n.Localizer.GetString(PursuitTexts.emptyBodyMessage_Text);
				}
				else
				{
					this.MessageBody.Attributes.Add("contentEditable", string.Format("HtmlLinksInNewWindow(contentEditable, {0})", this.MessageBody.ClientID));
				}
			}
			else
			{
				// In the editor branch the viewer's styles, size and border are copied onto the
				// inner editor so both presentations look alike. The button bar gets a 22 pixel
				// height when no height is set, and events are registered so Cancel can switch
				// back.
				Editor.editor.BodyPanelStyle = BodyPanelStyle;
				Editor.editor.ParametersPanelLabelStyle = HeadersPanelsLabelStyle;
				Editor.editor.AttachPanelStyle = AttachPanelStyle;
				Editor.editor.ButtonPanelStyle = ButtonPanelStyle;
				Editor.editor.BodyPanelStyle_Height= this.BodyPanelStyle_Height;
				Editor.editor.Width = this.Width;
				Editor.editor.BackColor = this.BackColor;
				Editor.editor.BorderColor = this.BorderColor;
				Editor.editor.BorderStyle = this.BorderStyle;
				Editor.editor.BorderWidth = this.BorderWidth;
				if (ButtonPanelStyle.Height.IsEmpty)
					Editor.editor.ButtonPanelStyle.Height = Unit.Pixel(22);
				Controls.Add(Editor.editor);
				this.RegisterEvents();
			}
			// The link script is registered in both branches because the viewer body's attribute
			// refers to HtmlLinksInNewWindow.
			registerOpenLinksInNewWindowScript();
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Absolute root of the library resources, used to build both the attachment icon URLs
			// and the body source URL.
			string VisualEvolutionLibraryPath = VirtualPathUtility.ToAbsolute(Base_Viewer.relative);
			
			// The whole message load is skipped while the editor is shown.
			if (!toNotReload)
			{
				Document document;
				// An id of -1 takes the document from ContactoInicial.Document; any other id
				// builds a Document for that id.
				if (Viewer.IdDocument == -1)
					document = ContactoInicial.Document;
				else
					document = new Document(Viewer.IdDocument, ResourceDecoder.DecodeString(-507860082));

				SetInitValues();

				if (Viewer.LoadMailMessage() != null)
				{
					/******cabeceras*/
					if (Viewer.EmailHeadersVisible)
					{
						AddHeaderValue(this.Viewer.FromLabel, Viewer.EmailHeaders.From);
						AddHeaderValue(this.Viewer.ToLabel, Viewer.EmailHeaders.To);
						AddHeaderValue(this.Viewer.CcLabel, Viewer.EmailHeaders.CC);
						// The BCC row is only added when the message has BCC; its label comes from
						// the localized text rather than from a Viewer property.
						if (!string.IsNullOrEmpty(Viewer.EmailHeaders.BCC))
						{
							AddHeaderValue(I18n.Localizer.GetString(PursuitTexts.BccLabel_Text), Viewer.EmailHeaders.BCC);
						}
						AddHeaderValue(this.Viewer.CreatedOnLabel, Viewer.EmailHeaders.DateSent);
						AddHeaderValue(this.Viewer.SubjectLabel, Viewer.EmailHeaders.Subject);
					}
				}
				else //show error
				{
					// When LoadMailMessage returns null, the raw content is parsed with OpenPop
					// only to capture the exception text for ErrorLabel; if parsing succeeds, no
					// error is shown.
					try
					{
						new OpenPop.Mime.Message(document.Content);
					}
					catch (Exception ex)
					{
						this.ErrorLabel.Visible = true;
						this.ErrorLabel.Text = I18n.Localizer.GetString(PursuitTexts.MessageError_Text) + ex.Message;
						MessageBody.InnerHtml = I18n.Localizer.GetString(PursuitTexts.ErrorDecodingMessage);
					}
				}

				// An empty document disables all three answer buttons, with a tooltip explaining
				// why, whether or not the buttons were added to the page.
				if (document.ContentLen == 0)
				{
					ReplyButton.Enabled = false;
					ReplyButton.ToolTip = I18n.Localizer.GetString(PursuitTexts.EmailBody_Empty);
					ReplyAllButton.Enabled = false;
					ReplyAllButton.ToolTip = ReplyButton.ToolTip;
					ForwardButton.Enabled = false;
					ForwardButton.ToolTip = ReplyButton.ToolTip;
				}
				if (Viewer.DocumentHeadersVisible || Viewer.DocumentPropertiesVisible)
					base.SetHeaderValues(Viewer.DocumentHeadersVisible, Viewer.DocumentPropertiesVisible, document);

				// This id goes into the attachment and body URLs, and it is resolved the same way
				// as the document above.
				long documentId = Viewer.IdDocument;

				if (Viewer.IdDocument == -1)
					documentId = ContactoInicial.Document.IdDocument;

				//create link attachments
				try
				{
					if (Viewer.LoadMailMessage() != null)
					{
						// Collects the content ids that the HTML body's img tags reference, so
						// inline images are not listed as attachments. For example, <img alt="x"
						// src="cid:logo01"> adds "logo01". Only a double-quoted src is matched.
						List<string> AttachReferencesLinks = new List<string>();
						if (Viewer.IsTextHtml)
						{
							foreach (Match m in Regex.Matches(Viewer.Text, @"<\s*img\s+((?:[^>]*))"))
							{
								Match src = Regex.Match(m.Groups[1].Value, "src=\"cid:(.*?)\"", RegexOptions.Singleline);
								if (src.Success)
								{
									AttachReferencesLinks.Add(src.Groups[1].Value);
								}
							}
						}

						//create attach link
						bool hasAttachments = false;
						String attachmentLink = ResourceDecoder.DecodeString(-507844842);
						// Each attachment not referenced inline gets an icon and a link. The query
						// carries the attachment's position, not its content id, so the third
						// attachment yields adjunto.gif?cid=2 plus the document id.
						for (int i = 0; i < Viewer.Attachments.Count; i++)
						{
							Attachment attach = Viewer.Attachments[i];
							if (!AttachReferencesLinks.Contains(attach.ContentId))
							{
								Traces.Debug("Adjunto:"+ i.ToString()+" "+ attach.ContentId +" - "+attach.Name + " fue adjuntado porque no se ecnontro referencia en IdDoc:"+Viewer.IdDocument.ToString() + ResourceDecoder.DecodeString(-507845016));

								//add symbol
								string attachLinkAux = "Resources/Images/adjunto.gif?cid=" + i.ToString();

								//symbol attachment
								this.AttachmentLinks.InnerHtml += ResourceDecoder.DecodeString(-507845119) + attachmentLink + ResourceDecoder.DecodeString(-507845109) + VisualEvolutionLibraryPath + ResourceDecoder.DecodeString(-507845063) + attachLinkAux + "&idd=" + HttpUtility.UrlEncode(documentId.ToString()) + ResourceDecoder.DecodeString(-507844916);

								Traces.Trace("Navegador:"+ HttpContext.Current.Request.Browser.Browser);
								Traces.Trace("Navegador:" + HttpContext.Current.Request.UserAgent);
								// Extra markup is added between icon and name for Firefox and one
								// other browser name.
								if ((HttpContext.Current.Request.Browser.Browser == "Firefox") || (HttpContext.Current.Request.Browser.Browser == ResourceDecoder.DecodeString(-507847760)))
								{
									AttachmentLinks.InnerHtml += ResourceDecoder.DecodeString(-507844977);
								}

								//link attachment
								AttachmentLinks.InnerHtml += ResourceDecoder.DecodeString(-507851206) + HttpUtility.HtmlEncode(attach.Name) + "</a>"; 

								hasAttachments = true;
							}
						}
						// When every attachment is referenced inline, or there are none, the
						// attachment panel and InnerMessage are hidden.
						if (hasAttachments)
						{
							this.AttachmentLinks.InnerHtml.Remove(this.AttachmentLinks.InnerHtml.Length - 3);
						}
						else
						{
							AttachmentPanel.Visible = false;
							this.InnerMessage.Visible = false;
						}
					}
				}
				catch(Exception ex)
				{
					// Any failure while building links shows the error label and replaces the body
					// with the decoding error text.
					this.ErrorLabel.Visible = true;
					this.ErrorLabel.Text = I18n.Localizer.GetString(PursuitTexts.MessageError_Text) + ex.Message;
					MessageBody.InnerHtml = I18n.Localizer.GetString(PursuitTexts.ErrorDecodingMessage);
				}

				// The body gets an attribute pointing at DecryptViewer.aspx with the URL-encoded
				// document id, from which the message content is loaded.
				MessageBody.Attributes.Add(ResourceDecoder.DecodeString(-507864684), VisualEvolutionLibraryPath + "Resources/DecryptViewer.aspx?idd=" + HttpUtility.UrlEncode(documentId.ToString()));
			}
			base.OnPreRender(e);
		}

		/// <summary>
		/// recon the style for the control
		/// </summary>
		protected void SetInitValues()
		{
			//Class Part
			MessagePanel.ControlStyle.MergeWith(BodyPanelStyle);
			// MergeWith only copies properties the target has not set, so styles already on these
			// panels win over the configured ones.
			AttachmentPanel.ControlStyle.MergeWith(AttachPanelStyle);
			this.headerPanel.ControlStyle.MergeWith(Viewer_EmailHeaderPanelStyle);

			//Inline Part
			MessageBody.Style.Add(HtmlTextWriterStyle.Overflow, "auto");
			MessageBody.Style.Add(HtmlTextWriterStyle.Width, "100%");

			// Items are cleared first so that headers added afterwards by CreateChildControls or
			// OnPreRender are not listed twice.
			headerPanel.Items.Clear();
			headerPanel.Width = new Unit("100%");
			headerPanel.SetRepeatColumns(HeaderPanelRepeatColumns);
			headerPanel.SetRepeatDirection(HeaderPanelRepeatDirection);
			headerPanel.SetRepeatLayout(HeaderPanelRepeatLayout);
			headerPanel.GetLabelStyle().MergeWith(HeadersPanelsLabelStyle);
			headerPanel.GetValueStyle().MergeWith(HeadersPanelsValueStyle);

			// With email headers turned off, both the header list and its companion link panel are
			// hidden.
			if (!Viewer.EmailHeadersVisible)
			{
				this.headerPanel.Visible = false;
				this.InnerLinkPanel.Visible = false;
			}

			base.SetInitValues(Viewer.DocumentHeadersVisible, Viewer.DocumentPropertiesVisible);
		}

		//--events
		/// <summary>
		/// Register events handlers to the buttons and other interact components
		/// </summary>
		private void RegisterEvents()
		{
			this.ReplyButton.Click += new EventHandler(this.ReplyButton_Click);
			this.ReplyAllButton.Click += new EventHandler(this.ReplyAllButton_Click);
			this.ForwardButton.Click += new EventHandler(this.ForwardButton_Click);
			// The Viewer handlers let the viewer start the same reply, reply all and forward
			// preparation as the buttons, without switching presentation.
			this.Viewer.AddReplyMessageHandler(new EventHandler(this.PrepareReplyMessage));
			this.Viewer.AddReplyAllMessageHandler(new EventHandler(this.PrepareReplyAllMessage));
			this.Viewer.AddForwardMessageHandler(new EventHandler(this.PrepareForwardMessage));

			// The editor can cancel either through its cancel button or through its inner editor's
			// CancelInvoked event, and both lead to CancelButton_Click.
			this.Editor.CancelButton.buttonControl.Click += new EventHandler(this.CancelButton_Click);
			this.Editor.editor.CancelInvoked += new EventHandler(this.CancelButton_Click);
		}

		/// <summary>
		/// Cancel the message.
		/// </summary>
		protected void CancelButton_Click(Object sender, EventArgs e)
		{
			// Switches back to the viewer first, then empties the editor's recipients, subject,
			// text and attachment list so the next answer starts clean.
			this.ShowViewer();
			this.Editor.Headers.To.Text = string.Empty;
			this.Editor.Headers.CC.Text = string.Empty;
			this.Editor.Headers.Subject.Text = string.Empty;
			this.Editor.Text = string.Empty;
			this.Editor.Attachments.List.Clear();
		}

		/// <summary>
		/// Reply buildup.
		/// </summary>
		protected void ReplyButton_Click(Object sender, EventArgs e)
		{
			// ShowEditor clears the editor's attachment list, so it must run before the prepare
			// step that adds attachments.
			this.ShowEditor();
            PrepareReplyMessage(sender, e);
		}

		protected void PrepareReplyMessage(Object sender, EventArgs e)
		{
			if (this.Viewer.LoadMailMessage() != null)
			{
				this.Editor.Headers.To.Text = this.Viewer.EmailHeaders.From;
				this.Editor.Headers.Subject.Text = "RE: " + Viewer.EmailHeaders.Subject;
				PrepareReply(true);
			}
		}

		/// <summary>
		/// Reply all buildup.
		/// </summary>
		protected void ReplyAllButton_Click(Object sender, EventArgs e)
		{
			this.ShowEditor();
            PrepareReplyAllMessage(sender, e);
		}

		protected void PrepareReplyAllMessage(Object sender, EventArgs e)
		{
			if (this.Viewer.LoadMailMessage() != null)
			{
				// To starts with the original sender, then each To address except one equal to the
				// editor's From text (compared case-insensitively), each followed by "; ". For
				// example, with sender a@x, To me@x and b@x, and editor From me@x, the result is
				// "a@x; b@x; ". CC is built the same way but starts empty.
				this.Editor.Headers.To.Text = this.Viewer.EmailHeaders.From + this.Viewer.LoadMailMessage().To.Aggregate("; ", (list, address) => list + (address.Address.Equals(Editor.Headers.From.Text, StringComparison.OrdinalIgnoreCase) ? string.Empty : address.ToString() + "; "));
				this.Editor.Headers.CC.Text = this.Viewer.LoadMailMessage().CC.Aggregate(string.Empty, (list, address) => list + (address.Address.Equals(Editor.Headers.From.Text, StringComparison.OrdinalIgnoreCase) ? string.Empty : address.ToString() + "; "));
				this.Editor.Headers.Subject.Text = "RE: " + Viewer.EmailHeaders.Subject;
				PrepareReply(true);
			}
		}

		/// <summary>
		/// Forward buildup.
		/// </summary>
		protected void ForwardButton_Click(Object sender, EventArgs e)
		{
			this.ShowEditor();
            PrepareForwardMessage(sender, e);
		}

		protected void PrepareForwardMessage(Object sender, EventArgs e)
		{
			if (Viewer.LoadMailMessage() != null)
			{
				// The subject gets a fixed prefix, and the list is emptied before the message's
				// attachments are copied in.
				this.Editor.Headers.Subject.Text = ResourceDecoder.DecodeString(-507845348) + Viewer.EmailHeaders.Subject;
				this.Editor.Attachments.List.Clear();
				//attachments.
				this.Viewer.Attachments.ToList().ForEach(attachment =>
				{
					// The first attachment with a given content id is added unchanged. A later one
					// with the same id is renamed with a suffix from .0 to .9, and the first free
					// name wins: two attachments with id "img" become "img" and "img.0". If all
					// ten suffixes are taken, the attachment is not added.
					if (attachment != null && this.Editor.Attachments.List.All(o => o.ContentId != attachment.ContentId))
					{
						this.Editor.Attachments.List.Add(attachment);
						Traces.Debug("Nombre de cid encontrado: " + attachment.ContentId);
						return;
					}

					string newContentId = attachment.ContentId;

					Traces.Trace("ContentId que se va a copiar a Editor_Attachments_List:" + newContentId);

					for (int i = 0; i < 10; i++)
					{
						string test_id = newContentId + "." + i.ToString();

						if (attachment != null && this.Editor.Attachments.List.All(o => o.ContentId != test_id))
						{
							attachment.ContentId = test_id;
							this.Editor.Attachments.List.Add(attachment);

							Traces.Trace("Attachment con ContentId igual encontrado, renombrado a: " + newContentId + " to " + test_id);

							break;
						}
					}
				});

				// Passing false keeps PrepareReply from adding inline images again, since
				// forwarding has already copied every attachment.
				PrepareReply(false);
			}
		}

		/// <summary>
		/// Prepare the Editor_body_editor depending on the original, type plain or html, the original.
		/// </summary>
		protected void PrepareReply(bool reply)
		{
			// The quoted header block uses the viewer's labels with HTML-encoded values, so markup
			// in addresses or the subject shows as text.
			String replyBody = 
				"<div>"+
				"<h1><strong></strong></h1>"+
				"<p>" +
				this.Viewer.FromLabel + " " + HttpUtility.HtmlEncode(this.Viewer.EmailHeaders.From) + " </p>" + 
				"<p>" + 
				this.Viewer.CreatedOnLabel + " " + HttpUtility.HtmlEncode(this.Viewer.EmailHeaders.DateSent) + " </p>" + 
				"<p>" + 
				this.Viewer.ToLabel + " " + HttpUtility.HtmlEncode(this.Viewer.EmailHeaders.To) + " </p>" + 
				"<p>" +
				this.Viewer.CcLabel + " " + HttpUtility.HtmlEncode(this.Viewer.EmailHeaders.CC) + " </p>"+
				"<p>" +
				this.Viewer.SubjectLabel + " " + HttpUtility.HtmlEncode(this.Viewer.EmailHeaders.Subject) + " </p>"+
				"<br>" +
				"</div>";
			
			// An HTML body is appended as is, and each cid image source in it is rewritten to a
			// library URL carrying the document id and the content id, so the images still show in
			// the editor. When replying, each referenced attachment is also added to the editor
			// once.
			if (Viewer.IsTextHtml)
			{
				replyBody += this.Viewer.Text;

				long documentId = Viewer.IdDocument;

				if (Viewer.IdDocument == -1)
					documentId = ContactoInicial.Document.IdDocument;

				foreach (Match img in Regex.Matches(replyBody, @"<\s*img\s+((?:[^>]*))"))
				{
					Match src = Regex.Match(img.Groups[1].Value, "src=\"cid:(.*?)\"", RegexOptions.Singleline);
					if (src.Success)
					{
						string attach_cid = "cid:" + src.Groups[1].Value;
						string VisualEvolutionLibraryPath = VirtualPathUtility.ToAbsolute(Base_Viewer.relative);
						replyBody = replyBody.Replace(attach_cid, VisualEvolutionLibraryPath + ResourceDecoder.DecodeString(-507845130) + HttpUtility.UrlEncode(documentId.ToString()) + ResourceDecoder.DecodeString(-507845151) + src.Groups[1].Value);

						//add attach
						if (reply)
						{
							Attachment attachment = Viewer.Attachments.FirstOrDefault(a => a.ContentId == src.Groups[1].Value);
							if (attachment != null && this.Editor.Attachments.List.All(o => o.ContentId != attachment.ContentId))
								this.Editor.Attachments.List.Add(attachment);
						}
					}
				}
			}
			else
			{
				// A plain text body is converted to HTML before it is appended after the header
				// block.
				replyBody += ZALTEVAN.Comun.StringExtensionMethods.ToHtml(this.Viewer.Text);
			}

			//Use the current document and replace decoded message
			this.Editor.editor.SetStoredDocumentId(Viewer.IdDocument);
			this.Editor.Text = string.Empty;
			this.Editor.SignatureFileLoad();
            this.Editor.Text += replyBody;
		}

		/// <summary>
		/// Add header of element
		/// </summary>
		/// <param name="texto"></param>
		/// <param name="valor"></param>
		private void AddHeaderValue(string texto, Object valor)
		{
			// A null value becomes an empty string, and any other value is shown through ToString,
			// so a DateTime appears in the server's default format.
			this.headerPanel.Items.Add(new KeyValuePair<string, string>(texto, valor == null ? string.Empty : valor.ToString()));
		}
		/// <summary>
		/// Allow interact ninterno document container and Editor.
		/// </summary>
		protected void registerOpenLinksInNewWindowScript()
		{
			// The JavaScript sets target _blank on every link whose href contains "?idd=" or
			// starts with a dot. Braces are doubled because of string.Format, and the ClientID
			// argument is not used in the text.
			string scriptText = string.Format(@"function HtmlLinksInNewWindow(contentEditable, message) {{ var span = document.createElement(""span""); span.innerHTML = contentEditable; var links = span.getElementsByTagName(""A""); for (k = 0; k < links.length; k++) {{ link = links[k]; if (String(link.href).indexOf(""?idd="")>0 || String(link.href).indexOf(""."")==0) links[k].target = ""_blank"" }} contentEditable = span.innerHTML; return contentEditable;}}", this.MessageBody.ClientID);
			// The key includes MessageBody's ClientID, so each Email instance registers its own
			// copy of the block.
			ScriptManager.RegisterClientScriptBlock(this, GetType(), "ScriptIdd" + this.MessageBody.ClientID, scriptText, true);
		}

		//update rendering fields
		/// <summary>
		/// Hide the Document Viewer for show the Editor Control.
		/// </summary>
		public void ShowEditor()
		{
			// Sets toNotReload so that OnPreRender skips the message load, and rebuilds the child
			// tree immediately so the editor is what gets rendered.
			this.Editor.Attachments.List.Clear();
			this.toNotReload = true;
			Presentation = EmailViewerPresentations.Editor;
			Controls.Clear();
			CreateChildControls();
		}

		/// <summary>
		/// Hide the Editor Control for show the Document Viewer.
		/// </summary>
		public void ShowViewer()
		{
			this.toNotReload = false;
			Presentation = EmailViewerPresentations.Viewer;
			Controls.Clear();
			// Carries the editor's body height back to the viewer before the rebuild, so a height
			// changed while editing is kept.
			this.BodyPanelStyle_Height = this.Editor.editor.BodyPanelStyle_Height;
			CreateChildControls();
		}

		public void Refresh()
		{
		}

		protected override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				// Expects the three-slot array written by SaveViewState: control, Editor, then
				// Viewer. Null slots are skipped, so this order must stay in step with
				// SaveViewState.
				object[] states = (object[])savedState;
				if (states[0] != null)
				{
					base.LoadViewState(states[0]);
				}
				if (states[1] != null && this.Editor != null)
				{
					((IStateManager)Editor).LoadViewState(states[1]);
				}
				if (states[2] != null && Viewer != null)
				{
					((IStateManager)Viewer).LoadViewState(states[2]);
				}
			}
		}
		protected override void TrackViewState()
		{
			// Editor and Viewer are tracked along with the control so that their changes are saved
			// in their own slots.
			base.TrackViewState();
			if (this.Editor != null)
			{
				((IStateManager)Editor).TrackViewState();
			}
			if (Viewer != null)
			{
				((IStateManager)Viewer).TrackViewState();
			}
		}
		protected override object SaveViewState()
		{
			// Slot order here defines what LoadViewState reads back, and a missing Editor or
			// Viewer stores null.
			object[] states = new object[3];
			states[0] = base.SaveViewState();
			states[1] = this.Editor != null ? ((IStateManager)Editor).SaveViewState() : null;
			states[2] = Viewer != null ? ((IStateManager)Viewer).SaveViewState() : null;
			return states;
		}
	}
}

/*
 * Renders the conversation tied to a document as a server control, with the transcript in a
 * scrolling div and the document's properties in a panel beside it. Child controls are built in
 * CreateChildControls, and all data work happens in OnPreRender. OnPreRender first resolves the
 * document and channel, then chooses the transcript source. If the document has a dialog id
 * property, the HTML comes from the dialog manager's message list. Otherwise the conversation id
 * is posted to a web chat server over REST. When neither gives HTML, the document is loaded and
 * its raw content is shown as UTF-8. Settings live in ViewState, which SaveViewState and
 * LoadViewState wrap in a one-element array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.Forms;
using JalveTix.EvolutionLibrary.EvoAPI;
using JalveTix.VisualEvolutionLibrary.I18n;
using System.IO;
using System.Net.Mail;
using JalveTix.EvolutionLibrary.Models;
using Evolution.DialogMgr.Cli;
using Evolution.Platform.DialogMgr;
using Evolution.Platform.TextMessages;
using ZALTEVAN.Core.Logging;
using JalveTix.Types.Activities.Dialog.Command;
using JalveTix.Types.Activities.Message;
using RestSharp;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
	/// Chat viewer built on Base_Chat; ErrorLabel, LogoPanel, ParametersPanel, BodyPanel, MsgLabel
	/// and the separators used below are inherited from it.
	/// </summary>
	[ToolboxData("<{0}:Chat_Viewer runat=\"server\" ></{0}:Chat_Viewer>")]
	[Designer(typeof(Chat_ViewerDesigner))]
	[DisplayName("Chat_Viewer"), ToolboxBitmap(typeof(Chat_Viewer), "Resources.Images.ico-chat.bmp")]
	[LocalizedDescription("ctlChat_Viewer_Desc")]
	public class Chat_Viewer : Base.Base_Chat
	{
		#region Properties

		/// <summary>
		/// A value of -1 means no document has been chosen yet; OnPreRender then fills it from the
		/// transaction's originating contact, so later postbacks read the stored id instead.
		/// </summary>
		[
		NotifyParentProperty(true),
		Browsable(true),
		DefaultValue(-1L),
		Description("IdDocument.")
		]
		public Int64 IdDocument
		{
			get
			{
				object obj = this.ViewState[BaseStrings.IdDocument];
				return ((obj == null) ? -1 : (Int64)obj);
			}
			set
			{
				this.ViewState[BaseStrings.IdDocument] = value;
			}
		}

		[
		NotifyParentProperty(true),
		Browsable(true),
		DefaultValue(-1L),
		Description("Channel.")
		]
		public Int64 Channel
		{
			get
			{
				try
				{
					// A missing entry falls back to ECanal.Ninguno; if the stored object cannot be
					// unboxed as a long, the catch returns the same fallback converted to long.
					return (long)(ViewState[BaseStrings.Channel] ?? ZALTEVAN.Comun.Enumerator.ECanal.Ninguno);
				}
				catch (System.Exception)
				{
					return (long)ZALTEVAN.Comun.Enumerator.ECanal.Ninguno;
				}
			}
			set
			{
				ViewState[BaseStrings.Channel] = value;
			}
		}

		/// <summary>
		/// WebChatPrivateURL
		/// </summary>
		[
		NotifyParentProperty(true),
		Browsable(true),
		DefaultValue(""),
		Description("WebChatPrivateURL.")
		]
		public string WebChatPrivateURL
		{
			get
			{
				try
				{
					return (string)(ViewState[BaseStrings.WebChatPrivateURL] ?? string.Empty);
				}
				catch (System.Exception)
				{
					return string.Empty;
				}
			}
			set
			{
				// The setter calls ToString on the value, so it must not be null.
				ViewState[BaseStrings.WebChatPrivateURL] = value.ToString();
			}
		}

		/// <summary>
		/// Hidden from the property grid; it only passes through to the base Height.
		/// </summary>
		[Browsable(false)]
		public new Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}


		//
		// Summary:
		//     Gets the HTML tag to render for the control. The default is System.Web.UI.HtmlTextWriterTag.Div.
		//
		// Returns:
		//     One of the System.Web.UI.HtmlTextWriterTag values.
		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}


		public override ControlCollection Controls
		{
			// Every access to Controls builds the child controls first, so callers never see an
			// empty collection before CreateChildControls has run.
			get
			{
				EnsureChildControls();
				return base.Controls;
			}
		}

		[
		Browsable(true),
		DisplayName("Show Properties"),
		Category("Evolution"),
		DefaultValue(false)
		]
		public bool ShowProperties
		{
			get
			{
				// No stored entry means false.
				if (ViewState["ShowProperties"] != null)
					return (bool)ViewState["ShowProperties"];

				return false;
			}
			set
			{
				ViewState["ShowProperties"] = value;
			}
		}

		[
        Browsable(false),
		DisplayName("Mostrar propiedades"),
        Category("Evolution"),
		DefaultValue(false)
		]
		public bool MostrarPropiedades
		{
			get
			{
				return ShowProperties;
			}
			set
			{
				ShowProperties = value;
			}
		}

		#region GridProperties

		/// <summary>
		/// Gets or sets the number of columns to use when repeating the items that are
		/// bound to this class.
		/// </summary>
		/// <value>
		/// The number of columns to use when repeating the items. The default is 0, which
		/// indicates that the value is not set.
		/// </value>
		[
        Category("Layout"),
        DefaultValue(0),
        Description("ctlDatosCliente_LabelGroup_RepeatColumns")
        ]
		public virtual int RepeatColumns
		{
			get
			{
				object obj = this.ViewState["RepeatColumns"];
				if (obj != null)
					return (int)obj;

				return 0;
			}
			set
			{
				// Negative counts are rejected; 0 is stored as a legal value meaning "not set".
				if (value < 0)
					throw new ArgumentOutOfRangeException(BaseStrings.RepeatColumns_PropertyValue);

				this.ViewState["RepeatColumns"] = value;
			}
		}


		/// <summary>
		/// Gets or sets the direction in which items are repeated. The default is
		/// Vertical.
		/// </summary>
		/// <value>
		/// One of the different System.Web.UI.WebControls.RepeatDirection values.
		/// </value>
		[
        Category("Layout"),
        DefaultValue(RepeatDirection.Vertical),
        Description("Item_RepeatDirection")
        ]
		public virtual RepeatDirection RepeatDirection
		{
			get
			{
				object obj = this.ViewState["RepeatDirection"];
				if (obj != null)
					return (RepeatDirection)obj;

				return RepeatDirection.Vertical;
			}
			set
			{
				// The range check relies on the enum's numeric order running from Horizontal to
				// Vertical.
				if (value < RepeatDirection.Horizontal || value > RepeatDirection.Vertical)
					throw new ArgumentOutOfRangeException(BaseStrings.RepeatDirection_PropertyValue);

				this.ViewState["RepeatDirection"] = value;
			}
		}


		/// <summary>
		/// Gets or sets the layout of item repeated. The default is Table.
		/// </summary>
		/// <value>
		/// One of the two RepeatLayout values.
		/// </value>
		[
        DefaultValue(RepeatLayout.Table),
        Category("Layout"),
        Description("Item_RepeatDirection")
        ]
		public virtual RepeatLayout RepeatLayout
		{
			get
			{
				object obj = this.ViewState["RepeatLayout"];
				if (obj != null)
					return (RepeatLayout)obj;

				return RepeatLayout.Table;
			}
			set
			{
				// Valid values run from Table to OrderedList in the enum's numeric order.
				if (value < RepeatLayout.Table || value > RepeatLayout.OrderedList)
					throw new ArgumentOutOfRangeException(BaseStrings.RepeatLayout_PropertyValue);

				this.ViewState["RepeatLayout"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the amount of space between each item and its border.
		/// </summary>
		/// <value>
		/// An Integer specifying the amount of space between each item and its border in pixels.
		/// The default is minus-one (-1), which indicates that the property is not set.
		/// </value>
		[
        Localizable(true),
        DefaultValue(-1),
        Category("Layout"),
        Description("The padding between each item.")
        ]
		public virtual int CellPadding
		{
			get
			{
				// Returns -1 until the properties panel has a created style.
				if (!this.PropertiesPanel.ControlStyleCreated || (this.PropertiesPanel.ControlStyle == null))
					return -1;

				return ((TableStyle)this.PropertiesPanel.ControlStyle).CellPadding;
			}
			// The setter casts the panel's ControlStyle to TableStyle, so that style must be a
			// TableStyle or the cast throws.
			set
			{
				((TableStyle)this.PropertiesPanel.ControlStyle).CellPadding = value;
			}
		}

		/// <summary>
		/// Gets or sets the amount of space between each item.
		/// </summary>
		/// <value>
		/// An System.Int32 representing the amount of space between each item in pixels.
		/// </value>
		[
        DefaultValue(-1),
        Localizable(true),
        Category("Layout"),
        Description("The spacing between each item.")
        ]
		public virtual int CellSpacing
		{
			get
			{
				// Unlike CellPadding, this getter checks only ControlStyleCreated and does not
				// test for a null style.
				if (!this.PropertiesPanel.ControlStyleCreated)
					return -1;

				return ((TableStyle)this.PropertiesPanel.ControlStyle).CellSpacing;
			}
			set
			{
				((TableStyle)this.PropertiesPanel.ControlStyle).CellSpacing = value;
			}
		}


		#endregion

		#endregion

        #region Methods
        #region IControl

		/// <summary>
		/// Receives the finished transcript HTML as InnerHtml in OnPreRender; its fixed id is
		/// bodyPanel.
		/// </summary>
		private HtmlGenericControl ContentPanel = new HtmlGenericControl("div") { ID = "bodyPanel" };
		/// <summary>
		/// Key/value list of the document's properties; it is filled only when ShowProperties is
		/// true.
		/// </summary>
		private EmailHeaderPanel PropertiesPanel = new EmailHeaderPanel();

		/// <summary>
		/// Children render in the order they are added: error label, header with logo, separator,
		/// body with content, message label, properties, separator.
		/// </summary>
		protected override void CreateChildControls()
		{
			// In design mode the panel styles are merged here as well.
			if (this.DesignMode)
			{
				SetValues();
			}

            Style[HtmlTextWriterStyle.Width] = "99%";

			Controls.Add(this.ErrorLabel);
			// Default logo; OnPreRender may replace it for channels 7 to 10.
			this.LogoPanel.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "JalveTix.Resources.Chat.png");
            this.LogoPanel.Attributes["title"] = "Evolution";
			this.LogoPanel.Style["float"] = "left";
			this.LogoPanel.Style["display"] = "inline-block";
			this.LogoPanel.Style["margin"] = "10px 10px 0 0";
			this.ParametersPanel.Controls.Add(this.LogoPanel);
			this.ParametersPanel.Style["text-align"] = "left";

			Controls.Add(this.ParametersPanel);
			Controls.Add(this.LogoPanelSeparator);

			// The transcript scrolls vertically, and its width is capped at 280px.
			ContentPanel.Style[HtmlTextWriterStyle.OverflowY] = "scroll";
			ContentPanel.Style["max-height"] = "100%";
			ContentPanel.Style["height"] = "auto";
			ContentPanel.Style["max-width"] = "280px";

			this.BodyPanel.Controls.Add(ContentPanel);
			this.BodyPanel.Style["text-align"] = "left";

			Controls.Add(this.BodyPanel);

			this.MsgLabel.Style["text-align"] = "center";
			this.MsgLabel.Style["font-size"] = "12px";
			this.MsgLabel.Style["margin"] = "10px auto";

            Controls.Add(this.MsgLabel);

			// The items are cleared each time the children are rebuilt, so properties added later
			// in OnPreRender are not duplicated.
			this.PropertiesPanel.Items.Clear();
			this.PropertiesPanel.Style[HtmlTextWriterStyle.Width] = ResourceDecoder.DecodeString(-507866054);
			this.PropertiesPanel.Style[ResourceDecoder.DecodeString(-507865163)] = ResourceDecoder.DecodeString(-507866068);
			this.PropertiesPanel.SetRepeatColumns(this.RepeatColumns);
			this.PropertiesPanel.SetRepeatDirection(this.RepeatDirection);
			this.PropertiesPanel.SetRepeatLayout(this.RepeatLayout);

			// Design-time sample entries so the properties panel is visible in the designer.
			if (this.DesignMode && ShowProperties)
			{
				this.PropertiesPanel.Items.Add(new KeyValuePair<string, string>(ResourceDecoder.DecodeString(-507865897), ResourceDecoder.DecodeString(-507865920)));
				this.PropertiesPanel.Items.Add(new KeyValuePair<string, string>(ResourceDecoder.DecodeString(-507865867), ResourceDecoder.DecodeString(-507865882)));
			}

			Controls.Add(this.PropertiesPanel);

			Controls.Add(this.BodyPanelSeparator);
		}

		/// <summary>
		/// Order matters here: styles are merged first, then the document and channel are resolved,
		/// the logo is chosen, the transcript is built and properties are listed, and
		/// base.OnPreRender runs last.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			SetValues();

            Document myDocument;
			// On first use the document and channel come from the originating contact, and both
			// are written back to ViewState.
			if (this.IdDocument == -1)
			{
				Contact contact = Transaction.OriginatingContact;
				myDocument = contact.Document;
				IdDocument = contact.Document.IdDocument;
                this.Channel = contact.Channel;
			}
            else
            {
                // On later requests the document is rebuilt from the stored id.
                myDocument = new Document(IdDocument, ResourceDecoder.DecodeString(-507860082));
            }

            // Only channels 7 to 10 change the logo; any other value keeps the default set in
            // CreateChildControls.
            switch (Channel)
            {
                case 7:
                    this.LogoPanel.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865024));
                    break;

                case 8:
                    this.LogoPanel.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865025));
                    break;

                case 9:
                    this.LogoPanel.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507864851));
                    break;

                case 10:
                    this.LogoPanel.Attributes["src"] = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), ResourceDecoder.DecodeString(-507865261));
                    break;
            }

			// A non-empty dialog id property selects the dialog manager path; an empty one selects
			// the web chat path.
			string dialogId = myDocument.GetProperty(ResourceDecoder.DecodeString(-507860045));
			string html;
			if (dialogId != string.Empty)
			{
				html = BuildDialogHtml(dialogId);
			}
			else
			{
				html = GetWebChatHtml(myDocument);
			}

			// Blank HTML from either path falls back to the stored document content.
			if (!string.IsNullOrWhiteSpace(html))
			{
				this.ContentPanel.InnerHtml = html;
			}
			else
			{
				try
				{
					// A load failure is shown in ErrorLabel but does not stop rendering.
					myDocument.ForceLoad();
				}
				catch (Exception ex)
				{
					this.ErrorLabel.Visible = true;
					this.ErrorLabel.Text = Localizer.GetString(ResourceDecoder.DecodeString(-507860395)) + ex.Message;
				}

				// The content is shown only when the document has a real id; the bytes are decoded
				// as UTF-8 and inserted without encoding.
				if (myDocument.IdDocument != -1)
				{
					UTF8Encoding encoding = new UTF8Encoding();
					this.ContentPanel.InnerHtml = encoding.GetString(myDocument.Content);
				}
			}

			// Runs after CreateChildControls has cleared the items, so the list shows only this
			// request's document properties.
			if(ShowProperties)
			{
                foreach (KeyValuePair<string, string> item in myDocument.Properties)
                {
                    this.PropertiesPanel.Items.Add(new KeyValuePair<string, string>(item.Key, item.Value));
                }
			}

			base.OnPreRender(e);
		}

		/// <summary>
		/// Builds the transcript from the dialog manager. dialogScript gets the opening, dialog,
		/// control and player fragments. mediaScript collects one entry per media attachment. Each
		/// message is filtered, expanded, classified by sender, rendered with its attachments and
		/// then appended. Both scripts are registered after the loop.
		/// </summary>
		private string BuildDialogHtml(string dialogId)
		{
			IDialogMgr dialogMgr = new DialogMgrCli(new DummyLoggerAdapter());
			StringBuilder dialogScript = new StringBuilder();
			StringBuilder mediaScript = new StringBuilder();
			// AppendFormat is used even without arguments, so any literal brace in these fragments
			// must be doubled, or a FormatException is thrown.
			dialogScript.AppendFormat(ResourceDecoder.DecodeString(-507860362));
			mediaScript.AppendFormat(ResourceDecoder.DecodeString(-507860362));
			AppendDialogScript(dialogScript, dialogId);
			AppendControlScript(dialogScript);
			AppendPlayerScript(dialogScript);

			string html = string.Empty;
			// The messages come from the GetMessages result, unwrapped through Tasks.NoSCResult
			// before the loop.
			GetMessagesResponse response = ZALTEVAN.Core.Tasks.NoSCResult(dialogMgr.GetMessages(new GetMessagesRequest() { DialogId = dialogId }));
			foreach (MessageDTO message in response.Messages)
			{
				TextMessage textMessage = MessagesExt.ToTextMessage(message);
				string attachmentsHtml = string.Empty;
				// Messages whose ContentFormat matches a hidden marker produce no output at all.
				if (IsHiddenMessage(textMessage))
					continue;

				// This is tested before ExpandCommandMessage rewrites Content. Expanded command
				// content is already HTML-encoded, so it is inserted without a second encoding.
				bool isCommand = IsCommandMessage(textMessage);
				ExpandCommandMessage(textMessage);

				string senderLabel;
				string messageKind;
				// There are three sender kinds. A User exactly equal to the marker gives the first
				// kind, a User not containing it gives the second, and one containing it but not
				// equal gives the third.
				if (message.User == ResourceDecoder.DecodeString(-507860452))
				{
					senderLabel = ResourceDecoder.DecodeString(-507860480);
					messageKind = ResourceDecoder.DecodeString(-507860229);
				}
				else if (!message.User.Contains(ResourceDecoder.DecodeString(-507860452)))
				{
					senderLabel = ResourceDecoder.DecodeString(-507860248);
					messageKind = ResourceDecoder.DecodeString(-507860636);
				}
				else
				{
					senderLabel = ResourceDecoder.DecodeString(-507860629);
					messageKind = ResourceDecoder.DecodeString(-507860507);
				}

				if (textMessage.Attachments != null && textMessage.Attachments.Count > 0)
				{
					foreach (TextMessageAttachment attachment in textMessage.Attachments)
					{
						// payload is the text after the marker; if it passes the Base64 check, it
						// is rendered inline.
						string payload = GetBase64Payload(attachment.Content);
						bool isBase64 = IsBase64String(payload);
						string category = GetAttachmentCategory(attachment);
						// Inline data: each of the three known category prefixes has its own
						// format. Media also gets an embedded player entry, and any other category
						// falls to a generic download format labelled with the file name or a
						// default label.
						if (isBase64)
						{
							if (category != null)
							{
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860503)))
								{
									attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507860579), HtmlText(payload), HtmlText(attachment.Type), HtmlText(attachment.FileName), HtmlText(attachment.Content));
									continue;
								}
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860929)))
								{
									attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507860957), HtmlText(payload), HtmlText(attachment.Type), HtmlText(attachment.FileName));
									attachmentsHtml += BuildEmbeddedMedia(mediaScript, attachment.Content, message.DialogId, attachment.Type, attachment.FileName);
									continue;
								}
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860833)))
								{
									attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507860861), HtmlText(attachment.FileName), HtmlText(attachment.Content));
									continue;
								}
							}
							attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507861150), HtmlText(payload), HtmlText(attachment.Type), HtmlText(attachment.FileName), !string.IsNullOrEmpty(attachment.FileName) ? HtmlText(attachment.FileName) : ResourceDecoder.DecodeString(-507861039));
						}
						else
						{
							if (category != null)
							{
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860503)))
								{
									attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507861056), HtmlText(attachment.Content), HtmlText(attachment.Content));
									continue;
								}
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860929)))
								{
									attachmentsHtml += BuildMediaLink(mediaScript, attachment.Content, message.DialogId);
									continue;
								}
								if (category.StartsWith(ResourceDecoder.DecodeString(-507860833)))
								{
									attachmentsHtml += string.Format(ResourceDecoder.DecodeString(-507861430), HtmlText(attachment.Content));
									continue;
								}
							}
							attachmentsHtml += BuildLinkHtml(attachment.Content);
						}
					}
				}

				string messageFormat;
				// The sender kind selects the message template; a kind outside the three is
				// skipped.
				if (messageKind == ResourceDecoder.DecodeString(-507860507))
				{
					messageFormat = ResourceDecoder.DecodeString(-507861360);
				}
				else if (messageKind == ResourceDecoder.DecodeString(-507860229))
				{
					messageFormat = ResourceDecoder.DecodeString(-507861572);
				}
				else if (messageKind == ResourceDecoder.DecodeString(-507860636))
				{
					messageFormat = ResourceDecoder.DecodeString(-507862208);
				}
				else
				{
					continue;
				}

				string messageContent = isCommand ? textMessage.Content : HtmlText(textMessage.Content);
				// The UTC creation time is converted to the server's local time before formatting.
				// The template receives sender, time, content and attachments as arguments 0 to 3.
				html += string.Format(messageFormat, senderLabel, textMessage.CreatedTimeUTC.ToLocalTime().ToString(ResourceDecoder.DecodeString(-507861580)), messageContent, attachmentsHtml);
			}

			// The media script is keyed by a fresh Guid, so each call registers its own block. The
			// dialog script is keyed by dialog id, so a second registration of the same dialog on
			// one page is ignored by ClientScript.
			Guid scriptKey = Guid.NewGuid();
			RegisterDialogScript(dialogScript, dialogId);
			RegisterMediaScript(mediaScript, scriptKey.ToString());
			return html;
		}

		/// <summary>
		/// All user-supplied text and URLs placed into the HTML pass through HtmlEncode here.
		/// </summary>
		private static string HtmlText(string value)
		{
			return HttpUtility.HtmlEncode(value);
		}

		/// <summary>
		/// A message is hidden when its ContentFormat contains any of three markers; an empty or
		/// null format is never hidden.
		/// </summary>
		private static bool IsHiddenMessage(TextMessage message)
		{
			if (string.IsNullOrEmpty(message.ContentFormat))
				return false;

			return message.ContentFormat.Contains(ResourceDecoder.DecodeString(-507862407))
				|| message.ContentFormat.Contains(ResourceDecoder.DecodeString(-507862424))
				|| message.ContentFormat.Contains(ResourceDecoder.DecodeString(-507862515));
		}

		/// <summary>
		/// Splits Content on the command separator. Because Content starts with the separator,
		/// parts[0] is empty; for example "&lt;sep&gt;A&lt;sep&gt;B" gives ["", "A", "B"]. When
		/// parts[1] is the file marker and the message has no attachments, parts[2] becomes a
		/// single attachment and Content is cleared. Otherwise Content becomes encoded parts[2], or
		/// encoded parts[1] between two fixed strings when there is no third part.
		/// </summary>
		private static void ExpandCommandMessage(TextMessage message)
		{
			if (IsCommandMessage(message))
			{
				string[] separator = new string[] { ResourceDecoder.DecodeString(-507862491) };
				string[] parts = message.Content.Split(separator, StringSplitOptions.None);
				if (parts.Length > 2 && parts[1] == ResourceDecoder.DecodeString(-507862482))
				{
					if (message.Attachments == null || !ListChecks.HasElements(message.Attachments))
					{
						string filePath = parts[2];
						message.Attachments = new List<TextMessageAttachment>()
						{
							new TextMessageAttachment()
							{
								// Type takes the extension with its dot, for example ".abc", so
								// GetAttachmentCategory finds no '/' category and infers one from
								// the extension of Content.
								Content = filePath,
								FileName = Path.GetFileName(filePath),
								Type = Path.GetExtension(filePath)
							}
						};
						message.Content = string.Empty;
						return;
					}
				}
				message.Content = parts.Length < 3 || string.IsNullOrEmpty(parts[2]) ? ResourceDecoder.DecodeString(-507862305) + HtmlText(parts[1]) + ResourceDecoder.DecodeString(-507862322) : HtmlText(parts[2]);
			}
		}

		/// <summary>
		/// Null or empty content is never a command; otherwise the test is whether Content starts
		/// with the command separator.
		/// </summary>
		private static bool IsCommandMessage(TextMessage message)
		{
			if (string.IsNullOrEmpty(message.Content))
				return false;

			return message.Content.StartsWith(ResourceDecoder.DecodeString(-507862491));
		}

		/// <summary>
		/// Cheap rejections come first: empty input, a length not divisible by 4, any of four
		/// marker strings, or a regex mismatch. Only then does Convert.FromBase64String confirm the
		/// value, and any exception from it yields false.
		/// </summary>
		private bool IsBase64String(string value)
		{
			if (string.IsNullOrEmpty(value)
				|| value.Length % 4 != 0
				|| value.Contains(ResourceDecoder.DecodeString(-507866373))
				|| value.Contains(ResourceDecoder.DecodeString(-507862297))
				|| value.Contains(ResourceDecoder.DecodeString(-507862289))
				|| value.Contains(ResourceDecoder.DecodeString(-507862377))
				|| !Regex.IsMatch(value, ResourceDecoder.DecodeString(-507862369), RegexOptions.None))
			{
				return false;
			}

			try
			{
				Convert.FromBase64String(value);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		private string GetBase64Payload(string content)
		{
			string marker = ResourceDecoder.DecodeString(-507862705);
			// Returns the text following the first occurrence of the marker in content.
			return content.Substring(content.IndexOf(marker) + marker.Length);
		}

		private string BuildMediaLink(StringBuilder script, string url, string dialogId)
		{
			string html = string.Format(ResourceDecoder.DecodeString(-507862658), HtmlText(url));
			string path = url.ToLower();
			int queryIndex = path.IndexOf('?');
			if (queryIndex > -1)
			{
				path = path.Substring(0, queryIndex);
			}

			string extension = path.Substring(path.Length - 3, 3);
			string mimeType;
			if (extension == ResourceDecoder.DecodeString(-507862779))
				mimeType = ResourceDecoder.DecodeString(-507862567);
			else if (extension == ResourceDecoder.DecodeString(-507862769))
				mimeType = ResourceDecoder.DecodeString(-507862583);
			else if (extension == ResourceDecoder.DecodeString(-507862735))
				mimeType = ResourceDecoder.DecodeString(-507862535);
			else if (extension == ResourceDecoder.DecodeString(-507862725))
				mimeType = ResourceDecoder.DecodeString(-507862583);
			else if (extension == ResourceDecoder.DecodeString(-507862739))
				mimeType = ResourceDecoder.DecodeString(-507862551);
			else if (extension == ResourceDecoder.DecodeString(-507862569))
				mimeType = ResourceDecoder.DecodeString(-507862630);
			else
				mimeType = ResourceDecoder.DecodeString(-507862551);

			Guid guid = Guid.NewGuid();
			// Each call creates a fresh element id from a new Guid; AppendMediaScript links that
			// id to the dialog and MIME type.
			string elementId = string.Format(ResourceDecoder.DecodeString(-507862646), ToScriptId(guid.ToString()));
			html += string.Format(ResourceDecoder.DecodeString(-507862619), elementId, HtmlText(mimeType), HtmlText(url));
			AppendMediaScript(script, dialogId, mimeType, elementId);
			return html;
		}

		/// <summary>
		/// Like BuildMediaLink, but the attachment's own Type is used when present; the extension
		/// table is consulted only when mimeType is empty.
		/// </summary>
		private string BuildEmbeddedMedia(StringBuilder script, string url, string dialogId, string mimeType, string fileName)
		{
			string html = string.Empty;
			string path = url.ToLower();
			int queryIndex = path.IndexOf('?');
			if (queryIndex > -1)
			{
				path = path.Substring(0, queryIndex);
			}

			if (string.IsNullOrEmpty(mimeType))
			{
				string extension = path.Substring(path.Length - 3, 3);
				if (extension == ResourceDecoder.DecodeString(-507862779))
					mimeType = ResourceDecoder.DecodeString(-507862567);
				else if (extension == ResourceDecoder.DecodeString(-507862769))
					mimeType = ResourceDecoder.DecodeString(-507862583);
				else if (extension == ResourceDecoder.DecodeString(-507862735))
					mimeType = ResourceDecoder.DecodeString(-507862535);
				else if (extension == ResourceDecoder.DecodeString(-507862725))
					mimeType = ResourceDecoder.DecodeString(-507862583);
				else if (extension == ResourceDecoder.DecodeString(-507862739))
					mimeType = ResourceDecoder.DecodeString(-507862551);
				else if (extension == ResourceDecoder.DecodeString(-507862569))
					mimeType = ResourceDecoder.DecodeString(-507862630);
				else
					mimeType = ResourceDecoder.DecodeString(-507862551);
			}

			Guid guid = Guid.NewGuid();
			string elementId = string.Format(ResourceDecoder.DecodeString(-507862646), ToScriptId(guid.ToString()));
			html += string.Format(ResourceDecoder.DecodeString(-507863006), elementId, HtmlText(fileName), HtmlText(mimeType), HtmlText(url));
			AppendMediaScript(script, dialogId, mimeType, elementId);
			return html;
		}

		private string ToScriptId(string value)
		{
			// Replaces hyphens with underscores, for example "a1-b2" becomes "a1_b2"; dialog ids,
			// element ids and script keys all pass through it.
			return value.Replace('-', '_');
		}

		private StringBuilder AppendMediaScript(StringBuilder script, string dialogId, string mimeType, string elementId)
		{
			// The MIME type is escaped with JavaScriptStringEncode, and the dialog id is converted
			// with ToScriptId before being placed into the script.
			script.AppendFormat(ResourceDecoder.DecodeString(-507855012), ToScriptId(dialogId), HttpUtility.JavaScriptStringEncode(mimeType), elementId);
			return script;
		}

		/// <summary>
		/// Appends fixed script fragments in a set order; BuildDialogHtml calls it after the dialog
		/// and control fragments.
		/// </summary>
		private StringBuilder AppendPlayerScript(StringBuilder script)
		{
			script.AppendFormat(ResourceDecoder.DecodeString(-507855098));
			script.AppendFormat(ResourceDecoder.DecodeString(-507854909));
			script.AppendFormat(ResourceDecoder.DecodeString(-507854949));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855291));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855332));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855325));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855157));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855124));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855219));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855174));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855549));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855495));
			return script;
		}

		/// <summary>
		/// Appends fixed control fragments and takes no arguments; it runs between the dialog and
		/// player fragments.
		/// </summary>
		private StringBuilder AppendControlScript(StringBuilder script)
		{
			script.AppendFormat(ResourceDecoder.DecodeString(-507855517));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855568));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855419));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855383));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855425));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855795));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855844));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855495));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855819));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855838));
			return script;
		}

		/// <summary>
		/// Only the first fragment uses an argument, the dialog id converted by ToScriptId; the
		/// last two fragments repeat the same closing string.
		/// </summary>
		private StringBuilder AppendDialogScript(StringBuilder script, string dialogId)
		{
			script.AppendFormat(ResourceDecoder.DecodeString(-507855659), ToScriptId(dialogId));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855722));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855702));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855908));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855495));
			script.AppendFormat(ResourceDecoder.DecodeString(-507855495));
			return script;
		}

		/// <summary>
		/// Closes the script and registers it as a client script block, keyed by the control type
		/// plus the converted key and a suffix. The builder is then cleared, so the same
		/// StringBuilder must not be registered twice.
		/// </summary>
		private void RegisterDialogScript(StringBuilder script, string key)
		{
			script.AppendFormat(ResourceDecoder.DecodeString(-507855972));
			this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), ToScriptId(key) + ResourceDecoder.DecodeString(-507855988), script.ToString());
			script.Clear();
		}

		/// <summary>
		/// Uses RegisterStartupScript, so the block is emitted at the end of the form, after the
		/// media elements whose ids it receives.
		/// </summary>
		private void RegisterMediaScript(StringBuilder script, string key)
		{
			script.AppendFormat(ResourceDecoder.DecodeString(-507855972));
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), ToScriptId(key) + ResourceDecoder.DecodeString(-507855988), script.ToString());
			script.Clear();
		}

		private string GetAttachmentCategory(TextMessageAttachment attachment)
		{
			// Takes Type up to the first '/'; for example "abc/def" gives "abc". Type must not be
			// null.
			string category = attachment.Type.Split(new char[] { '/' })[0];
			if (category != ResourceDecoder.DecodeString(-507860503)
				&& category != ResourceDecoder.DecodeString(-507860929)
				&& category != ResourceDecoder.DecodeString(-507860833))
			{
				// For an unknown category, the extension of Content is used instead.
				// Path.GetExtension includes the dot, and the comparisons are case-sensitive; a
				// category that still matches nothing is returned unchanged.
				string extension = Path.GetExtension(attachment.Content);
				if (extension == ResourceDecoder.DecodeString(-507855943)
					|| extension == ResourceDecoder.DecodeString(-507855956)
					|| extension == ResourceDecoder.DecodeString(-507856297))
				{
					category = ResourceDecoder.DecodeString(-507860833);
				}
				else if (extension == ResourceDecoder.DecodeString(-507856293)
					|| extension == ResourceDecoder.DecodeString(-507856306)
					|| extension == ResourceDecoder.DecodeString(-507856271)
					|| extension == ResourceDecoder.DecodeString(-507856284))
				{
					category = ResourceDecoder.DecodeString(-507860929);
				}
				else if (extension == ResourceDecoder.DecodeString(-507856273)
					|| extension == ResourceDecoder.DecodeString(-507856366)
					|| extension == ResourceDecoder.DecodeString(-507856379)
					|| extension == ResourceDecoder.DecodeString(-507856376)
					|| extension == ResourceDecoder.DecodeString(-507856324))
				{
					category = ResourceDecoder.DecodeString(-507860503);
				}
			}
			return category;
		}

		/// <summary>
		/// Starts from a link. An absolute URI gets an anchor named after its file name; anything
		/// else uses a generic format. Three extension groups then replace that HTML entirely with
		/// other formats.
		/// </summary>
		private string BuildLinkHtml(string content)
		{
			string html;
			Uri uri = TryCreateUri(content);
			if (uri != null)
			{
				string fileName = HtmlText(Path.GetFileName(uri.LocalPath));
				html = string.Format(ResourceDecoder.DecodeString(-507856345) + fileName + ResourceDecoder.DecodeString(-507856164), HtmlText(uri.ToString()));
			}
			else
			{
				html = string.Format(ResourceDecoder.DecodeString(-507862658), HtmlText(content));
			}

			string path = content.ToLower();
			int queryIndex = path.IndexOf('?');
			if (queryIndex > -1)
			{
				path = path.Substring(0, queryIndex);
			}

			// The same three-character extension rule as BuildMediaLink applies, including the
			// requirement of at least three characters before any '?'.
			string extension = path.Substring(path.Length - 3, 3);
			if (extension == ResourceDecoder.DecodeString(-507862769)
				|| extension == ResourceDecoder.DecodeString(-507862735)
				|| extension == ResourceDecoder.DecodeString(-507856179))
			{
				html = string.Format(ResourceDecoder.DecodeString(-507856253), HtmlText(content));
			}
			else if (extension == ResourceDecoder.DecodeString(-507862725)
				|| extension == ResourceDecoder.DecodeString(-507862739)
				|| extension == ResourceDecoder.DecodeString(-507862569)
				|| extension == ResourceDecoder.DecodeString(-507862779))
			{
				html = string.Format(ResourceDecoder.DecodeString(-507856520), HtmlText(content));
			}
			else if (extension == ResourceDecoder.DecodeString(-507856144)
				|| extension == ResourceDecoder.DecodeString(-507856134)
				|| extension == ResourceDecoder.DecodeString(-507856148)
				|| extension == ResourceDecoder.DecodeString(-507856234)
				|| extension == ResourceDecoder.DecodeString(-507856231))
			{
				html = string.Format(ResourceDecoder.DecodeString(-507856601), HtmlText(content), HtmlText(content));
			}
			return html;
		}

		/// <summary>
		/// Any exception from the Uri constructor gives null; relative paths fail here because the
		/// constructor needs an absolute URI.
		/// </summary>
		private Uri TryCreateUri(string value)
		{
			try
			{
				return new Uri(value);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Reads the conversation id and server URL from the document. A server URL set on this
		/// control wins, then AgentApp's private URL. A failure while loading shows in ErrorLabel,
		/// and with no conversation id the result is empty.
		/// </summary>
		private string GetWebChatHtml(Document document)
		{
			string conversationId = string.Empty;
			string serverUrl = string.Empty;
			try
			{
				document.Load(false);
				conversationId = document.Properties[ResourceDecoder.DecodeString(-507866169)];
				serverUrl = document.Properties[ResourceDecoder.DecodeString(-507866124)];
				ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866117) + serverUrl);
				if (!string.IsNullOrEmpty(WebChatPrivateURL))
				{
					serverUrl = WebChatPrivateURL;
					ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866227) + serverUrl);
				}
				else if (!string.IsNullOrEmpty(AgentApp.WebChatPrivateUrl))
				{
					serverUrl = AgentApp.WebChatPrivateUrl;
					ZALTEVAN.Comun.zaltevanTracer.Trace(ResourceDecoder.DecodeString(-507866508) + serverUrl);
				}
			}
			catch (Exception ex)
			{
				this.ErrorLabel.Visible = true;
				this.ErrorLabel.Text = Localizer.GetString(ResourceDecoder.DecodeString(-507865953)) + ex.Message;
			}

			if (string.IsNullOrEmpty(conversationId))
				return string.Empty;

			RestClient client;
			try
			{
				client = new RestClient(string.Format(ResourceDecoder.DecodeString(-507859119), serverUrl.TrimEnd(new char[] { '/' })));
			}
			catch (UriFormatException)
			{
				// A base address that is not a URL gives no transcript, as an unreachable server does.
				return string.Empty;
			}
			RestRequest request = new RestRequest(ResourceDecoder.DecodeString(-507859126), Method.POST);
			// With ParameterType.RequestBody, RestSharp takes the first argument as the body's
			// content type. The body is the conversation id between two fixed strings.
			request.AddParameter(ResourceDecoder.DecodeString(-507859104), ResourceDecoder.DecodeString(-507859169) + conversationId + ResourceDecoder.DecodeString(-507859147), ParameterType.RequestBody);
			request.RootElement = ResourceDecoder.DecodeString(-507859138);
			IRestResponse<StringResult> response = client.Execute<StringResult>(request);
			// A response with no deserialized Data is traced with its error message and exception
			// and gives an empty transcript.
			if (response != null)
			{
				if (response.Data == null)
				{
					ZALTEVAN.Comun.zaltevanTracer.Trace(string.Format(ResourceDecoder.DecodeString(-507856452), response.ErrorMessage, response.ErrorException));
					return string.Empty;
				}
				return response.Data.Value;
			}
			return string.Empty;
		}

		protected void SetValues()
		{
			// MergeWith copies only the properties not already set on the panel style, so values
			// set directly on the panels win and repeated calls change nothing.
			this.ParametersPanel.ControlStyle.MergeWith(this.ParametersPanelStyle);
			this.BodyPanel.ControlStyle.MergeWith(this.BodyPanelStyle);
		}

		#region Serialization

		protected override void LoadViewState(object savedState)
		{
			// Expects the object[] written by SaveViewState; slot 0 holds the base state, and a
			// null state is ignored.
			if (savedState != null)
			{
				object[] state = (object[])savedState;
				if (state[0] != null)
					base.LoadViewState(state[0]);
			}
		}

		protected override void TrackViewState()
		{
			// Only delegates to the base class.
			base.TrackViewState();
		}

		protected override object SaveViewState()
		{
			// The base state is wrapped in a one-element array; LoadViewState must read the same
			// layout if slots are added.
			object[] state = new object[1];
			state[0] = base.SaveViewState();
			return state;
		}


		#endregion

		#endregion
		#endregion
	}
}

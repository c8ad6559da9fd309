using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Base;
using System.Web;
using System.ComponentModel;


namespace JalveTix.VisualEvolutionLibrary {
	/// <summary>
	/// Implements a collection of attachments.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Attachments {
		
		// Control render
		internal Label HeaderLabel;
		internal Label UploadLabel;
		internal FileUpload FileUploadControl;
		internal Button AddButton;

		// Other properties
		private ResourcesList serverAttachments;

		
		/// <summary>
		/// Creates a new instance of the Attachments class with default settings.
		/// </summary>
		public Attachments() {
			// Create a new resources list control
			ResourcesList tmp = new ResourcesList("ctlServAttachs", null);
			tmp.SelectResourceText = Localizer.GetString("txtservIlustAttach");
			tmp.NoResourcesAvailableText = Localizer.GetString("txtresIlusAvail");
			tmp.SetDefaultText(Localizer.GetString("txtdocIlust"));
			// Server attachments are listed from this folder, and its path is prefixed to each
			// selected file name.
			tmp.ResourcesUrl = "Content/Attachs/";
			tmp.resourceDropDown.Width = 150;

			// The server list starts tracking view state at once so later changes to it survive
			// postbacks.
			ServerAttachments = tmp;
			((IStateManager)ServerAttachments).TrackViewState();

			// Server upload render
			this.FileUploadControl = new FileUpload();
			this.FileUploadControl.ID = "filUpload";

			this.AddButton = new Button();
			this.AddButton.ID = "butUpload";
			this.AddButton.Text = Localizer.GetString("txtloadAttach");
			this.AddButton.CssClass = "subirImagen";

			this.UploadLabel = new Label();
			this.UploadLabel.ID = "lblServAttach";
			this.UploadLabel.Text = Localizer.GetString("ctltxtServAttachDoc");

			
			this.HeaderLabel = new Label();
			this.HeaderLabel.ID = "lblIndCont";
			this.HeaderLabel.Text = Localizer.GetString("lblIndCont");		
		
		}

		#region User permissions

		/// <summary>
		/// Gets or sets a value indicating if the user can specify their own attachments.
		/// </summary>
		[Localizable(true)]
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
        [LocalizedDescription("ctlAllowAttachmentsAllowedInUserComputer")]        
		public bool UserAttachmentsEnabled {
			// Whether users may add their own files is stored only in the enabled state of the
			// upload button.
			get {
				return AddButton.Enabled;
			}
			set {
				AddButton.Enabled = value;
			}
		}

		#endregion

		#region Server attachments

		/// <summary>
		/// Gets or sets the ServerAttachments source list.
		/// </summary>
		[Browsable(true)]
        [LocalizedDescription("ctlServerAttachmentsProperties")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ResourcesList ServerAttachments {
			get {
				return serverAttachments;
			}
			set {
				serverAttachments = value;
			}
		}

		/// <summary>
		/// Adds the selected item from the server attachments list to this collection.
		/// </summary>
		/// <param name="item">The attachment name.</param>
		public void AddServerAttachment(string item) {
			// A name not in the list gives an index of -1, which the overload ignores.
			AddServerAttachment(ServerAttachments.List.IndexOf(item));
		}

		/// <summary>
		/// Adds the selected item from the server attachments list to this collection.
		/// </summary>
		/// <param name="index">The attachment index on the list.</param>
		public void AddServerAttachment(int index) {
			// Out-of-range indexes are ignored rather than raising an error.
			if (index < 0 || index >= ServerAttachments.List.Count) return;

			// The stored entry is the resources folder plus the file name, for example
			// Content/Attachs/ followed by the chosen file.
			List.Add(ServerAttachments.ResourcesUrl + ServerAttachments.List[index], null);
		}

		#endregion

		#region MailMessageAttachments

		/// <summary>
		/// Gets the attachments colecction.
		/// </summary>
		/// <remarks>
		/// The collection only contains the attachments added by the user on the control.
		/// </remarks>
		[Browsable(false)]
		public AttachmentCollection List {
			get {
				// Outside a request or without session state there is no collection and null is
				// returned, so callers must check for it.
				if (HttpContext.Current == null || HttpContext.Current.Session == null) return null;
                // The attachments live in the MailMessage that the editor sends, kept in the session, so
                // every instance in the same session shares one collection, and it outlives the page.
                if (HttpContext.Current.Session["mailMessage"] == null)
                    HttpContext.Current.Session["mailMessage"] = new MailMessage();
				return ((MailMessage)HttpContext.Current.Session["mailMessage"]).Attachments;
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Gets a representation of the object.
		/// </summary>
		/// <returns>An empty string.</returns>
		public override string ToString() {
			// An empty string keeps the expandable property grid row from showing the type name.
			return string.Empty;
		}

		#endregion

	}
}

/*
 * Design-time and view-state support for the Twitter control. TwitterDesigner builds its action
 * lists once, appending a TwitterActions list after the base lists. TwitterActions builds a
 * smart-tag panel whose property items read and write settings on the control's Editor and Viewer
 * children. After each write it re-assigns the changed child through its property descriptor so
 * the designer records the edit. TwitterTokens holds four token strings both in fields and in a
 * StateBag: the getters and view state use the bag, and SaveViewState rebuilds the bag from the
 * fields.
 */
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary
{
	public class TwitterActions : System.ComponentModel.Design.DesignerActionList
	{
		/// <summary>
		/// The component being designed, cast once in the constructor; every property of this list
		/// reads and writes through it.
		/// </summary>
		private Twitter twitter;

		/// <summary>
		/// Used only by EditItems, which hands it to DesignerHelper.EditValue.
		/// </summary>
		private TwitterDesigner designer;

		public TwitterActions(TwitterDesigner controlDesigner) : base(controlDesigner.Component)
		{
			// The cast throws InvalidCastException if this designer is attached to a component
			// that is not a Twitter.
			twitter = (Twitter)controlDesigner.Component;
			designer = controlDesigner;
		}

		/// <summary>
		/// The panel shows a varying number of items depending on three flags. With
		/// TreatedButtonVisible and SendEnabled true and TemplatesVisible false, it shows 4 + 2 + 1
		/// + 7 = 14 items. With all three true it shows 17, and with none it shows 5. The list is
		/// rebuilt on every call, so it follows the flags' current values. The first argument of
		/// each property item names a public property of this class, which the panel reads and
		/// writes by reflection.
		/// </summary>
		public override System.ComponentModel.Design.DesignerActionItemCollection GetSortedActionItems()
		{
			// These four entries, a header and three property items, are always present.
			System.ComponentModel.Design.DesignerActionItemCollection items = new System.ComponentModel.Design.DesignerActionItemCollection{
				new System.ComponentModel.Design.DesignerActionHeaderItem(Localizer.GetString(ResourceDecoder.DecodeString(-507894708)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621))),
				new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507870509), Localizer.GetString(ResourceDecoder.DecodeString(-507894352)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507898774))),
				new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507870480), Localizer.GetString(ResourceDecoder.DecodeString(-507894677)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507898846))),
				new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507841885), Localizer.GetString(ResourceDecoder.DecodeString(-507894964)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507899734)))
			};
			// Two further items appear only while the treated button is visible.
			if (TreatedButtonVisible)
			{
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507842093), Localizer.GetString(ResourceDecoder.DecodeString(-507894647)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507899837))));
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507842128), Localizer.GetString(ResourceDecoder.DecodeString(-507894581)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507899837))));
			}
			items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507870576), Localizer.GetString(ResourceDecoder.DecodeString(-507894750)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507898743))));

			if (SendEnabled)
			{
				items.Add(new System.ComponentModel.Design.DesignerActionHeaderItem(Localizer.GetString(ResourceDecoder.DecodeString(-507894108)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621))));
				// Unlike the other items, these four pass decoded strings straight through as
				// display name and category, without Localizer.GetString. Each also reuses its
				// member name as its display name.
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507885187), ResourceDecoder.DecodeString(-507885187), ResourceDecoder.DecodeString(-507885069), Localizer.GetString(ResourceDecoder.DecodeString(-507894807))));
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507885201), ResourceDecoder.DecodeString(-507885201), ResourceDecoder.DecodeString(-507885069), Localizer.GetString(ResourceDecoder.DecodeString(-507894863))));
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507885308), ResourceDecoder.DecodeString(-507885308), ResourceDecoder.DecodeString(-507885069), Localizer.GetString(ResourceDecoder.DecodeString(-507894989))));
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507885258), ResourceDecoder.DecodeString(-507885258), ResourceDecoder.DecodeString(-507885069), Localizer.GetString(ResourceDecoder.DecodeString(-507894821))));

				items.Add(new System.ComponentModel.Design.DesignerActionHeaderItem(Localizer.GetString(ResourceDecoder.DecodeString(-507857111)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621))));
				items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507857005), Localizer.GetString(ResourceDecoder.DecodeString(-507894054)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507894263))));
				// This check is nested inside the SendEnabled branch, so these three items need
				// both flags true.
				if (TemplatesVisible)
				{
					items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507857308), Localizer.GetString(ResourceDecoder.DecodeString(-507893761)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507893983))));
					items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507840960), Localizer.GetString(ResourceDecoder.DecodeString(-507894197)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507893839))));
					items.Add(new System.ComponentModel.Design.DesignerActionPropertyItem(ResourceDecoder.DecodeString(-507857544), Localizer.GetString(ResourceDecoder.DecodeString(-507893911)), Localizer.GetString(ResourceDecoder.DecodeString(-507841621)), Localizer.GetString(ResourceDecoder.DecodeString(-507893923))));
				}
			}
			
			return items;
		}

		/// <summary>
		/// Each property below forwards to a child object of the control. Its setter first writes
		/// the new value and then calls SetDirtyEditor or SetDirtyViewer, so the child that gets
		/// re-assigned already carries the change. Editor-side settings must pair with
		/// SetDirtyEditor and Viewer-side ones with SetDirtyViewer, or the re-assigned child is not
		/// the one that changed.
		/// </summary>
		public string ConsumerKey
		{
			get
			{
				// Reads through three levels of objects; if Editor, the inner Editor or
				// TwitterTokens is null, this throws NullReferenceException.
				return twitter.Editor.Editor.TwitterTokens.ConsumerKey;
			}
			set
			{
				twitter.Editor.Editor.TwitterTokens.ConsumerKey = value;
				SetDirtyEditor();
			}
		}

		public string ConsumerSecret
		{
			get
			{
				return twitter.Editor.Editor.TwitterTokens.ConsumerSecret;
			}
			set
			{
				twitter.Editor.Editor.TwitterTokens.ConsumerSecret = value;
				SetDirtyEditor();
			}
		}

		public string AccessToken
		{
			get
			{
				return twitter.Editor.Editor.TwitterTokens.AccessToken;
			}
			set
			{
				twitter.Editor.Editor.TwitterTokens.AccessToken = value;
				SetDirtyEditor();
			}
		}

		public string AccessTokenSecret
		{
			get
			{
				return twitter.Editor.Editor.TwitterTokens.AccessTokenSecret;
			}
			set
			{
				twitter.Editor.Editor.TwitterTokens.AccessTokenSecret = value;
				SetDirtyEditor();
			}
		}

		/// <summary>
		/// Besides its own value, this flag decides whether GetSortedActionItems adds two more
		/// items.
		/// </summary>
		public bool TreatedButtonVisible
		{
			get
			{
				return twitter.Viewer.TreatedButton.Visible;
			}
			set
			{
				twitter.Viewer.TreatedButton.Visible = value;
				SetDirtyViewer();
			}
		}

		/// <summary>
		/// When false, this hides seven panel items, including the three gated by TemplatesVisible.
		/// </summary>
		public bool SendEnabled
		{
			get
			{
				return twitter.Viewer.SendEnabled;
			}
			set
			{
				twitter.Viewer.SendEnabled = value;
				SetDirtyViewer();
			}
		}

		public long IdDocument
		{
			get
			{
				return twitter.Viewer.IdDocument;
			}
			set
			{
				twitter.Viewer.IdDocument = value;
				SetDirtyViewer();
			}
		}

		public bool TemplatesVisible
		{
			get
			{
				return twitter.Editor.Templates.Visible;
			}
			set
			{
				twitter.Editor.Templates.Visible = value;
				SetDirtyEditor();
			}
		}

		[System.ComponentModel.Editor(typeof(FolderPathEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string TemplatesResourcesUrl
		{
			get
			{
				return twitter.Editor.Templates.ResourcesUrl;
			}
			set
			{
				twitter.Editor.Templates.ResourcesUrl = value;
				SetDirtyEditor();
			}
		}

		public bool TemplatesSearchSubFolders
		{
			get
			{
				return twitter.Editor.Templates.SearchSubFolders;
			}
			set
			{
				twitter.Editor.Templates.SearchSubFolders = value;
				SetDirtyEditor();
			}
		}

		public string TemplatesExtensions
		{
			get
			{
				return twitter.Editor.Templates.Extensions;
			}
			set
			{
				twitter.Editor.Templates.Extensions = value;
				SetDirtyEditor();
			}
		}

		public bool DocumentHeadersVisible
		{
			get
			{
				return twitter.Viewer.DocumentHeadersVisible;
			}
			set
			{
				twitter.Viewer.DocumentHeadersVisible = value;
				SetDirtyViewer();
			}
		}
		public bool DocumentPropertiesVisible
		{
			get
			{
				return twitter.Viewer.DocumentPropertiesVisible;
			}
			set
			{
				twitter.Viewer.DocumentPropertiesVisible = value;
				SetDirtyViewer();
			}
		}

		public string TreatedButtonSetAsTreatedText
		{
			get
			{
				return twitter.Viewer.TreatedButton.SetAsTreatedText;
			}
			set
			{
				twitter.Viewer.TreatedButton.SetAsTreatedText = value;
				SetDirtyViewer();
			}
		}

		public string TreatedButtonSetAsNotTreatedText
		{
			get
			{
				return twitter.Viewer.TreatedButton.SetAsNotTreatedText;
			}
			set
			{
				twitter.Viewer.TreatedButton.SetAsNotTreatedText = value;
				SetDirtyViewer();
			}
		}

		/// <summary>
		/// TypeDescriptor.GetProperties indexed by name returns null when the control has no such
		/// property. That case becomes an ArgumentException whose parameter name is the requested
		/// name.
		/// </summary>
		private System.ComponentModel.PropertyDescriptor GetProperty(string name)
		{
			System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(twitter)[name];
			if (property != null) return property;
			throw new System.ArgumentException(ResourceDecoder.DecodeString(-507869175), name);
		}

		/// <summary>
		/// The name passed here must match a property on the control that accepts the Editor
		/// object; otherwise GetProperty or SetValue fails inside SetDirtyControl.
		/// </summary>
		private void SetDirtyEditor()
		{
			SetDirtyControl(ResourceDecoder.DecodeString(-507842532), twitter.Editor);
		}

		private void SetDirtyViewer()
		{
			SetDirtyControl(ResourceDecoder.DecodeString(-507842559), twitter.Viewer);
		}

		/// <summary>
		/// Setting the property to null and then back to the same object makes the descriptor
		/// report a real change each time. Assigning the unchanged reference alone could look like
		/// no change, so the designer would not mark the page as modified and edits made through
		/// the panel could be lost.
		/// </summary>
		private void SetDirtyControl(string name, object control)
		{
			// If the name is unknown, this first lookup throws before the property is set to null,
			// so the control is left unchanged.
			GetProperty(name).SetValue(twitter, null);
			GetProperty(name).SetValue(twitter, control);
		}

		/// <summary>
		/// Passes the designer, the component and a property name to DesignerHelper.EditValue.
		/// </summary>
		public void EditItems()
		{
			DesignerHelper.EditValue(designer, twitter, ResourceDecoder.DecodeString(-507856766));
		}
	}

	/// <summary>
	/// Marks this designer as supporting a preview control on the design surface.
	/// </summary>
	[System.Web.UI.Design.SupportsPreviewControl(true)]
	public class TwitterDesigner : System.Web.UI.Design.WebControls.CompositeControlDesigner
	{
		private System.ComponentModel.Design.DesignerActionListCollection actionLists;

		/// <summary>
		/// Returning true lets the control be resized on the design surface.
		/// </summary>
		public override bool AllowResize
		{
			get
			{
				return true;
			}
		}

		public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
		{
			get
			{
				// The collection is built on first access and cached, so the same TwitterActions
				// instance is returned every time afterwards.
				if (actionLists == null)
				{
					actionLists = new System.ComponentModel.Design.DesignerActionListCollection();
					// Base lists go in first, so the Twitter-specific list follows them in the
					// panel.
					actionLists.AddRange(base.ActionLists);
					actionLists.Add(new TwitterActions(this));
				}
				return actionLists;
			}
		}
	}

	/// <summary>
	/// The expandable converter lets a property grid open this object and edit its four tokens in
	/// place.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class TwitterTokens : System.Web.UI.IStateManager
	{
		/// <summary>
		/// Created once per instance; it backs the getters and is the object whose view state is
		/// loaded and saved.
		/// </summary>
		private readonly System.Web.UI.StateBag stateBag;
		/// <summary>
		/// These fields mirror the bag. Setters and LoadViewState keep them in step, and
		/// SaveViewState copies them back when it rebuilds the bag.
		/// </summary>
		private string consumerKey;
		private string consumerSecret;
		private string accessToken;
		private string accessTokenSecret;

		public TwitterTokens()
		{
			stateBag = new System.Web.UI.StateBag();
		}

		[System.ComponentModel.NotifyParentProperty(true)]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Browsable(true)]
		[LocalizedDescription("ctlTwitterTokens_ConsumerKey_Desc")]
		public string ConsumerKey
		{
			get
			{
				// Reads only the bag, never the field, and turns a missing entry into an empty
				// string; setting null therefore reads back as "".
				return stateBag[ResourceDecoder.DecodeString(-507885187)] == null ? string.Empty : (string)stateBag[ResourceDecoder.DecodeString(-507885187)];
			}
			set
			{
				// Writes the field and the bag together. While the bag is tracking, the bag write
				// also marks that entry dirty.
				consumerKey = value;
				stateBag[ResourceDecoder.DecodeString(-507885187)] = value;
			}
		}

		[System.ComponentModel.DefaultValue("")]
		[LocalizedDescription("ctlTwitterTokens_ConsumerSecret_Desc")]
		[System.ComponentModel.NotifyParentProperty(true)]
		[System.ComponentModel.Browsable(true)]
		public string ConsumerSecret
		{
			get
			{
				return stateBag[ResourceDecoder.DecodeString(-507885201)] == null ? string.Empty : (string)stateBag[ResourceDecoder.DecodeString(-507885201)];
			}
			set
			{
				consumerSecret = value;
				stateBag[ResourceDecoder.DecodeString(-507885201)] = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[System.ComponentModel.DefaultValue("")]
		[LocalizedDescription("ctlTwitterTokens_AccessToken_Desc")]
		public string AccessToken
		{
			get
			{
				return stateBag[ResourceDecoder.DecodeString(-507885308)] == null ? string.Empty : (string)stateBag[ResourceDecoder.DecodeString(-507885308)];
			}
			set
			{
				accessToken = value;
				stateBag[ResourceDecoder.DecodeString(-507885308)] = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("ctlTwitterTokens_AccessTokenSecret_Desc")]
		public string AccessTokenSecret
		{
			get
			{
				return stateBag[ResourceDecoder.DecodeString(-507885258)] == null ? string.Empty : (string)stateBag[ResourceDecoder.DecodeString(-507885258)];
			}
			set
			{
				accessTokenSecret = value;
				stateBag[ResourceDecoder.DecodeString(-507885258)] = value;
			}
		}

		/// <summary>
		/// Any text conversion of this object yields an empty string rather than the type name.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}

		void System.Web.UI.IStateManager.LoadViewState(object state)
		{
			// With null state, the bag is not loaded, and the fields are refreshed from whatever
			// the bag already holds.
			if (state != null) ((System.Web.UI.IStateManager)stateBag).LoadViewState(state);
			try
			{
				// If a stored value is not a string, the cast throws, the catch swallows it, and
				// the fields after that point keep their previous values.
				consumerKey = (string)stateBag[ResourceDecoder.DecodeString(-507885187)];
				consumerSecret = (string)stateBag[ResourceDecoder.DecodeString(-507885201)];
				accessToken = (string)stateBag[ResourceDecoder.DecodeString(-507885308)];
				accessTokenSecret = (string)stateBag[ResourceDecoder.DecodeString(-507885258)];
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Before saving, the bag must hold all four tokens. If any key is missing or has changed,
		/// the bag is cleared and all four are added again from the fields. While tracking,
		/// re-adding marks each entry dirty, so the key and the access token are always saved
		/// together; the two secrets are never saved.
		/// </summary>
		object System.Web.UI.IStateManager.SaveViewState()
		{
			System.Collections.IDictionary entries = stateBag;
			// Four pairs are checked. If any entry is absent or dirty, the condition holds; for
			// example, after setting only ConsumerKey while tracking, its entry is dirty, so the
			// whole bag is rebuilt.
			if (!entries.Contains(ResourceDecoder.DecodeString(-507885187)) || stateBag.IsItemDirty(ResourceDecoder.DecodeString(-507885187)) ||
				!entries.Contains(ResourceDecoder.DecodeString(-507885201)) || stateBag.IsItemDirty(ResourceDecoder.DecodeString(-507885201)) ||
				!entries.Contains(ResourceDecoder.DecodeString(-507885308)) || stateBag.IsItemDirty(ResourceDecoder.DecodeString(-507885308)) ||
				!entries.Contains(ResourceDecoder.DecodeString(-507885258)) || stateBag.IsItemDirty(ResourceDecoder.DecodeString(-507885258)))
			{
				// Clearing first ensures the bag holds exactly the four entries, in this order,
				// taken from the fields.
				stateBag.Clear();
				stateBag.Add(ResourceDecoder.DecodeString(-507885187), consumerKey);
				stateBag.Add(ResourceDecoder.DecodeString(-507885201), consumerSecret);
				stateBag.Add(ResourceDecoder.DecodeString(-507885308), accessToken);
				stateBag.Add(ResourceDecoder.DecodeString(-507885258), accessTokenSecret);
			}
			// The two secrets stay in the bag for this request but out of the saved state, which
			// the browser receives; the page sets them again on every request.
			stateBag.SetItemDirty(ResourceDecoder.DecodeString(-507885201), false);
			stateBag.SetItemDirty(ResourceDecoder.DecodeString(-507885258), false);
			// The result is the StateBag's own saved state, which LoadViewState on a later request
			// feeds back into the bag.
			return ((System.Web.UI.IStateManager)stateBag).SaveViewState();
		}

		/// <summary>
		/// Only after this call do bag writes count as dirty, which is what SaveViewState tests.
		/// </summary>
		void System.Web.UI.IStateManager.TrackViewState()
		{
			((System.Web.UI.IStateManager)stateBag).TrackViewState();
		}

		bool System.Web.UI.IStateManager.IsTrackingViewState
		{
			get
			{
				return ((System.Web.UI.IStateManager)stateBag).IsTrackingViewState;
			}
		}
	}
}

/// <summary>
/// Operations a toolbar needs from the control that hosts it: caption, width, back colour, layout,
/// and access to the host control and its HTML content.
/// </summary>
internal interface IBodyEditor
{
	string GetCaption();

	void SetCaption(string caption);

	System.Web.UI.WebControls.Unit GetWidth();

	void SetWidth(System.Web.UI.WebControls.Unit width);

	System.Drawing.Color GetBackColor();

	void SetBackColor(System.Drawing.Color color);

	void SetToolbarLayout(JalveTix.VisualEvolutionLibrary.ToolbarLayouts layout);

	System.Web.UI.Control GetHostControl();

	string GetHtmlContent();
}

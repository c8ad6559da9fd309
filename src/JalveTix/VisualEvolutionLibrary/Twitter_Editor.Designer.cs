namespace JalveTix.VisualEvolutionLibrary
{
	using System;
	using System.ComponentModel.Design;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.Design;
	using System.Web.UI.Design.WebControls;
	using System.Web.UI.WebControls;
	
	using JalveTix.VisualEvolutionLibrary;

	public class Twitter_EditorActions : DesignerActionList
	{ 
		private Twitter_Editor mControl; 
		private Twitter_EditorDesigner mDesigner;
		
		public Twitter_EditorActions(Twitter_EditorDesigner controlDesigner) : base(controlDesigner.Component)
		{
			mControl = (Twitter_Editor)controlDesigner.Component;
			mDesigner = controlDesigner; 
		}
		
		/// Override the GetSortedActionItems method.
		/// <returns>The list of DesignerActionItem objects.</returns>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			
			items.Add(new DesignerActionHeaderItem(
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitle"), 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitleDescription")));
				
			// Add DesignerActionItems to collection 
			items.Add(new DesignerActionPropertyItem("ConsumerKey", 
				"ConsumerKey", 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitleDescription"), 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionConsumerKey")));
				
			items.Add(new DesignerActionPropertyItem("ConsumerSecret", 
				"ConsumerSecret", 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitleDescription"), 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionConsumerSecret")));
				
			items.Add(new DesignerActionPropertyItem("AccessToken", 
				"AccessToken", 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitleDescription"), 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionAccessToken")));
				
			items.Add(new DesignerActionPropertyItem("AccessTokenSecret", 
				"AccessTokenSecret", 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionTitleDescription"), 
				I18n.Localizer.GetString("TwitterEditorCommunicationsSectionAccessTokenSecret")));
				
			items.Add(new DesignerActionHeaderItem(
				I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitle"), 
				I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription")));
				
			// Add DesignerActionItems to collection 
			items.Add(new DesignerActionPropertyItem("TemplatesVisible",
				I18n.Localizer.GetString("TextBoxWatermarkText"),
				I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription"),
				I18n.Localizer.GetString("TextBoxWatermarkTextDescription")));
			
			if(TemplatesVisible)
			{
				// Add item
				items.Add(new DesignerActionPropertyItem("TemplatesLabelText", 
					I18n.Localizer.GetString("ResourceListEditorTitle"),
					I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription"),
					I18n.Localizer.GetString("ResourceListEditorLabelTextDescription")
					));
					
				// Add item
 				items.Add(new DesignerActionPropertyItem("TemplatesResourcesUrl", 
					I18n.Localizer.GetString("ResourceListEditorTitle"),
					I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription"),
					I18n.Localizer.GetString("ResourceListEditorLabelTextDescription")
					));
			
				// Add item
				items.Add(new DesignerActionPropertyItem("TemplatesSearchSubfolders",
					I18n.Localizer.GetString("ResourceListEditorTitle"),
					I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription"),
					I18n.Localizer.GetString("ResourcesListEditorSearchSubFoldersDescription")
					));

				// Add item
 				items.Add(new DesignerActionPropertyItem("TemplatesExtensions", 
					I18n.Localizer.GetString("ResourceListEditorTitle"),
					I18n.Localizer.GetString("TwitterEditorTemplateResourcesSectionTitleDescription"),
					I18n.Localizer.GetString("ResourceListEditorExtensionsDescription")
					)); 
 			}
			
			return items;
		}

		public string ConsumerKey { get { return mControl.TwitterTokens.ConsumerKey; } set { mControl.TwitterTokens.ConsumerKey = value; SetDirtyControl("TwitterTokens", mControl.TwitterTokens); } }

		public string ConsumerSecret { get { return mControl.TwitterTokens.ConsumerSecret; } set { mControl.TwitterTokens.ConsumerSecret = value; SetDirtyControl("TwitterTokens", mControl.TwitterTokens); } }

		public string AccessToken { get { return mControl.TwitterTokens.AccessToken; } set { mControl.TwitterTokens.AccessToken = value; SetDirtyControl("TwitterTokens", mControl.TwitterTokens); } }

		public string AccessTokenSecret { get { return mControl.TwitterTokens.AccessTokenSecret; } set { mControl.TwitterTokens.AccessTokenSecret = value; SetDirtyControl("TwitterTokens", mControl.TwitterTokens); } }

		public bool TemplatesVisible { get { return mControl.Templates.Visible; } set { mControl.Templates.Visible = value; SetDirtyControl("Templates", mControl.Templates); } }

		[
		Editor(typeof(FolderPathEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string TemplatesLabelText { get { return mControl.Templates.Label; } set { mControl.Templates.Label = value; SetDirtyControl("Templates", mControl.Templates); } }

		[
		Editor(typeof(FolderPathEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public string TemplatesResourcesUrl { get { return mControl.Templates.ResourcesUrl; } set { mControl.Templates.ResourcesUrl = value; SetDirtyControl("Templates", mControl.Templates); } }

		public bool TemplatesSearchSubfolders { get { return mControl.Templates.SearchSubFolders; } set { mControl.Templates.SearchSubFolders = value; SetDirtyControl("Templates", mControl.Templates); } }

		public string TemplatesExtensions { get { return mControl.Templates.Extensions; } set { mControl.Templates.Extensions = value; SetDirtyControl("Templates", mControl.Templates); } }

		private PropertyDescriptor GetProperty(string propName) 
		{ 
			PropertyDescriptor prop;
			prop = TypeDescriptor.GetProperties(mControl)[propName];
			if (null != prop) 
				return prop;
			else 
				throw new ArgumentException("", propName); 
		} 

		private void SetDirtyControl(string propName, object value) 
		{
			// Clear first, to mark it dirty
			GetProperty(propName).SetValue(mControl, null);

			// Set it back now
			GetProperty(propName).SetValue(mControl, value);
		}
		
		public void EditItems()
		{ 
		    DesignerHelper.InvokeExtendedDesigner(mDesigner, mControl, "EditComponentDesignerActionList"); 
		} 
	}

	[
	SupportsPreviewControl(true)
	]
	public class Twitter_EditorDesigner : CompositeControlDesigner
	{
		private DesignerActionListCollection mActionLists;

		public override bool AllowResize { get { return true; } }

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (null == this.mActionLists)
				{
					this.mActionLists = new DesignerActionListCollection();
					this.mActionLists.AddRange(base.ActionLists);
					this.mActionLists.Add(new Twitter_EditorActions(this));
				}
				return this.mActionLists;
			}
		}
	}
}

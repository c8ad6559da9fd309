/*
 * Supplies the design-time smart-tag panel for an Email control. The constructor prefixes the CSS
 * classes of the control's styles with EditorStyle so the design surface renders it.
 * GetSortedActionItems then builds grouped panel entries from the current Presentation,
 * SendEnabled and visibility toggles, so changing one toggle changes what the next build returns.
 * Each public property reads from and writes to the control's Viewer or Editor sub-object. After a
 * write, SetDirtyViewer or SetDirtyEditor re-assigns that sub-object through a property descriptor
 * so the designer notices the change, while the label properties set the viewer's own descriptors
 * and fall back to localized defaults.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Design;
using System.Text;
using System.Reflection;
using Evolution;

using Localizer = JalveTix.VisualEvolutionLibrary.I18n.Localizer;

namespace JalveTix.VisualEvolutionLibrary
{
    public partial class Email_ViewerActions : DesignerActionList
    {
        /// <summary>
        /// The designed component, cast once in the constructor. Every property getter and setter
        /// goes through it, and the one-argument GetProperty looks descriptors up on it.
        /// </summary>
        private Email _Control;
        /// <summary>
        /// Kept only so EditItems can pass the designer to DesignerHelper.EditValue.
        /// </summary>
        private Email_Designer _ControlDesigner;

        #region Constructor
        /// <summary>
        /// The base constructor receives the designer's component, so a null designer throws before
        /// the body runs. The action list and _Control both refer to that same component.
        /// </summary>
        public Email_ViewerActions(Email_Designer controlDesigner)
            : base(controlDesigner.Component)
        {
            _ControlDesigner = controlDesigner;
            // A component that is not an Email makes this cast throw InvalidCastException, so this
            // list works only with Email designers.
            _Control = (Email)controlDesigner.Component;

            // We need this to properly Style the control in the editor.
            _Control.CssClass = EditorStyle + " " + Constants.CssClasses.Email;
            // Each style's class list is EditorStyle, a space, then the class for that part. For
            // example, if EditorStyle is "X", the attach panel gets "X Email__AttachPanel". These
            // assignments replace whatever class each style held before.
            _Control.AttachPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__AttachPanel;
            _Control.BodyPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__BodyPanel;
            _Control.ButtonPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__ButtonPanel;
            _Control.Editor_ParametersPanelInputStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__Editor_ParametersPanelInput;
            _Control.Editor_ParametersPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__Editor_ParametersPanel;
            _Control.HeadersPanelsLabelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__HeadersPanelsLabel;
            _Control.HeadersPanelsValueStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__HeadersPanelsValue;
            _Control.Viewer_DocumentPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__Viewer_DocumentPanel;
            _Control.Viewer_EmailHeaderPanelStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__Viewer_EmailHeaderPanel;
            _Control.ControlStyle.CssClass = EditorStyle + " " + Constants.CssClasses.Email__core;
        }
        #endregion Constructor


        #region Methods
        /// <summary>
        /// Rebuilds the entries on every call from the property values as they stand, so a toggle
        /// changed in the panel is reflected the next time this runs. Each
        /// DesignerActionPropertyItem names a public property of this class by string, so renaming
        /// a property without updating its string breaks that entry. An item is shown under the
        /// header whose second argument matches the item's third argument, its category.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Entries are added in the order the panel shows them within each group.
            DesignerActionItemCollection dial = new DesignerActionItemCollection();

            // The category text here is the localized ControlProperties key. The next two items
            // pass the same key, which places them under this header.
            dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Editor"), Localizer.GetString("ControlActions.Groups.ControlProperties")));
            // Listed in every presentation, because switching sending off is what returns the
            // control to the Viewer presentation.
            dial.Add(new DesignerActionPropertyItem("SendEnabled", Localizer.GetString("ControlActions.Groups.Editor.CharCount"), Localizer.GetString("ControlActions.Groups.ControlProperties"), Localizer.GetString("ControlActions.Groups.ControlProperties.ToolTip")));
            // Presentation can be chosen only while sending is enabled. The SendEnabled setter
            // sets Presentation to Viewer before storing false. So turning SendEnabled off on a
            // control in editor mode switches it back to Viewer, and the next build hides the
            // Presentation entry and lists the viewer groups.
            if (SendEnabled == true)
                dial.Add(new DesignerActionPropertyItem("Presentation", Localizer.GetString("ControlActions.Groups.SendEnabled"), Localizer.GetString("ControlActions.Groups.ControlProperties"), Localizer.GetString("ControlActions.Groups.SendEnabled.ToolTip")));
            // Any Presentation value other than Viewer falls into the else branch, which lists the
            // editor and SMTP settings. The Presentation setter writes through the control's
            // descriptor and does not re-assign Viewer or Editor.
            if (Presentation == EmailViewerPresentations.Viewer)
            {
                // The category of this header is its tooltip key, which the EmailHeadersVisible
                // item repeats as its own category.
                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Viewer.Header"), Localizer.GetString("ControlActions.Groups.Viewer.Header.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("EmailHeadersVisible", Localizer.GetString("ControlActions.Groups.Viewer.EmailHeaders.Visible"), Localizer.GetString("ControlActions.Groups.Viewer.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.EmailHeaders.Visible")));

                // The four visibility items and their dependent caption items all use the Panels
                // tooltip key as their category, so they share this header.
                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Viewer.Panels"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("DocumentHeadersVisible", Localizer.GetString("ControlActions.Groups.Viewer.DocumentHeaders.Visible"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.DocumentHeaders.Visible.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("DocumentPropertiesVisible", Localizer.GetString("ControlActions.Groups.Viewer.DocumentProperties.Visible"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.DocumentProperties.Visible.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("OpenButtonVisible", Localizer.GetString("ControlActions.Groups.Viewer.OpenButton.Visible"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.OpenButton.Visible.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("TreatedButtonVisible", Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.Visible"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.Visible.ToolTip")));
                // The caption entry is listed only while the open button is visible. Hiding the
                // button removes this entry from the next build, but OpenButtonVisible does not
                // touch the stored text.
                if (OpenButtonVisible == true)
                    dial.Add(new DesignerActionPropertyItem("OpenButtonText", Localizer.GetString("ControlActions.Groups.Viewer.OpenButton.Text"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.OpenButton.Text.ToolTip")));
                // Both treated-button caption entries depend on TreatedButtonVisible in the same
                // way.
                if (TreatedButtonVisible == true)
                {
                    dial.Add(new DesignerActionPropertyItem("TreatedButtonSetAsTreatedText", Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.SetTreatedText"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.SetTreatedText.ToolTip")));
                    dial.Add(new DesignerActionPropertyItem("TreatedButtonSetAsNotTreatedText", Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.SetNotTreatedText"), Localizer.GetString("ControlActions.Groups.Viewer.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Viewer.TreatedButton.SetNotTreatedText.ToolTip")));
                }
            }
            else
            {
                // The editor branch starts with the SMTP settings, which map onto
                // Editor.SmtpServer through the SmtpServer properties.
                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Parameters.Usage"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("SmtpServerHost", Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.Host"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.ToolTip"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.Host.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("SmtpServerUser", Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.User"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.ToolTip"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.User.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("SmtpServerPassword", Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.Password"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.ToolTip"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.Smtp.Password.ToolTip")));

                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Editor.Header"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip")));
                // The From entry reuses the viewer's From label key as its display name. Its
                // category is the Header tooltip key, which the next four items share,
                // SignatureFile included.
                dial.Add(new DesignerActionPropertyItem("HeadersFromText", Localizer.GetString("Email.Viewer.FromLabel"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Header.From.ToolTip")));
                // Visibility and enablement of the From field are edited together as one checkbox
                // through HeadersFromVisibleAndEnabled.
                dial.Add(new DesignerActionPropertyItem("HeadersFromVisibleAndEnabled", Localizer.GetString("ControlActions.Groups.Editor.Header.From.Visible"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Header.From.Visible.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("HeadersSubjectText", Localizer.GetString("Email.Viewer.SubjectLabel"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Header.Subject.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("HeadersSubjectEnabled", Localizer.GetString("ControlActions.Groups.Editor.Header.Subject.Enabled"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Header.Subject.Enabled.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("SignatureFile", Localizer.GetString("ControlActions.Groups.Parameters.Usage.SignatureFile"), Localizer.GetString("ControlActions.Groups.Editor.Header.ToolTip"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.SignatureFile.ToolTip")));

                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Editor.Properties"), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("AttachmentsUserAttachmentsEnabled", Localizer.GetString("ControlActions.Groups.Parameters.Usage.Attachments.UserAttachments.Enabled"), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip"), Localizer.GetString("ControlActions.Groups.Parameters.Usage.Attachments.UserAttachments.Enabled.ToolTip")));
                // The display and description keys for this entry come from
                // ResourceDecoder.DecodeString before they reach the localizer, unlike the literal
                // keys around it.
                dial.Add(new DesignerActionPropertyItem("AttachmentsServerAttachmentsVisible", Localizer.GetString(ResourceDecoder.DecodeString(-507840090)), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip"), Localizer.GetString(ResourceDecoder.DecodeString(-507840442))));
                // The folder, extension and subfolder entries for server attachments appear only
                // while server attachments are visible.
                if (AttachmentsServerAttachmentsVisible == true)
                {
                    dial.Add(new DesignerActionPropertyItem("AttachmentsServerAttachmentsResourcesUrl", Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.ResourcesUrl"), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.ResourcesUrl.ToolTip")));
                    dial.Add(new DesignerActionPropertyItem("AttachmentsServerAttachmentsExtensions", Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.Extensions"), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.Extensions.ToolTip")));
                    dial.Add(new DesignerActionPropertyItem("AttachmentsServerAttachmentsSearchSubFolders", Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.SearchSubFolders"), Localizer.GetString("ControlActions.Groups.Editor.Properties.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Attachments.ServerAttachments.SearchSubFolders.ToolTip")));
                }

                dial.Add(new DesignerActionHeaderItem(Localizer.GetString("ControlActions.Groups.Editor.Panels"), Localizer.GetString("ControlActions.Groups.Editor.Panels.ToolTip")));
                dial.Add(new DesignerActionPropertyItem("TemplatesVisible", Localizer.GetString("ControlActions.Groups.Editor.Templates.Visible"), Localizer.GetString("ControlActions.Groups.Editor.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Templates.Visible.ToolTip")));
                // TemplatesVisible gates the three template entries in the same way.
                if (TemplatesVisible)
                {
                    dial.Add(new DesignerActionPropertyItem("TemplatesResourcesUrl", Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.ResourcesUrl"), Localizer.GetString("ControlActions.Groups.Editor.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.ResourcesUrl.ToolTip")));
                    dial.Add(new DesignerActionPropertyItem("TemplatesExtensions", Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.Extensions"), Localizer.GetString("ControlActions.Groups.Editor.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.Extensions.ToolTip")));
                    dial.Add(new DesignerActionPropertyItem("TemplatesSearchSubFolders", Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.SearchSubFolders"), Localizer.GetString("ControlActions.Groups.Editor.Panels.ToolTip"), Localizer.GetString("ControlActions.Groups.Editor.Panels.Templates.SearchSubFolders.ToolTip")));
                }

                // The header's category is also a decoded value, and both items below pass that
                // same decoded value as their category, which places them under this header.
                // Changing one of these calls without the others splits the group.
                dial.Add(new DesignerActionHeaderItem(Localizer.GetString(ResourceDecoder.DecodeString(-507840880)), Localizer.GetString(ResourceDecoder.DecodeString(-507840887))));
                dial.Add(new DesignerActionPropertyItem("IsBodyHtml", Localizer.GetString("ControlActions.Groups.Parameters.Usage.IsBodyHtml"), Localizer.GetString(ResourceDecoder.DecodeString(-507840887)), Localizer.GetString("ControlActions.Groups.Parameters.Usage.IsBodyHtml.ToolTip")));
                // The display name is the literal "NavigateUrl", so this entry's caption is not
                // localized.
                dial.Add(new DesignerActionPropertyItem("NavigateUrl", "NavigateUrl", Localizer.GetString(ResourceDecoder.DecodeString(-507840887)), Localizer.GetString("ControlActions.Groups.Parameters.Usage.NavigateUrl.ToolTip")));
            }

            // A new collection is returned on each call, and nothing is cached between builds.
            return dial;
        }
        #endregion Methods


        #region Properties
        /* Shared */
        public bool SendEnabled { get { return _Control.Viewer.SendEnabled; } set { if (!value) GetProperty("Presentation").SetValue(_Control, EmailViewerPresentations.Viewer); _Control.Viewer.SendEnabled = value; SetDirtyViewer(); } }
        #region Shared




        /* Viewer */


        /* Presentation */
        public EmailViewerPresentations Presentation { get { return _Control.Presentation; } set { GetProperty("Presentation").SetValue(_Control, value); } }


        /* Panels */
        public bool EmailHeadersVisible { get { return _Control.Viewer.EmailHeadersVisible; } set { _Control.Viewer.EmailHeadersVisible = value; SetDirtyViewer(); } }


        /* Properties */
        public string OpenButtonText { get { return _Control.Viewer.OpenButton.Text; } set { _Control.Viewer.OpenButton.Text = value; SetDirtyViewer(); } }

        /// <summary>
        /// An empty label is not stored as empty. It is replaced by the localized default text, so
        /// clearing the field in the panel restores the standard caption. A null value throws here,
        /// because ToString is called on it before the emptiness check. The label is a property of
        /// the viewer, where the descriptor is looked up and set.
        /// </summary>
        public string ToLabel { get { return _Control.Viewer.ToLabel; } set { if (string.IsNullOrEmpty(value.ToString())) GetProperty("ToLabel", this._Control.Viewer).SetValue(this._Control.Viewer, Localizer.GetString("Email.Viewer.ToLabel")); else GetProperty("ToLabel", this._Control.Viewer).SetValue(this._Control.Viewer, value.ToString()); } }
        /// <summary>
        /// Works like ToLabel, with its default taken from "Email.Viewer.FromLabel". Like the other
        /// label setters, it writes through the viewer's descriptor and does not call
        /// SetDirtyViewer.
        /// </summary>
        public string FromLabel { get { return _Control.Viewer.FromLabel; } set { if (string.IsNullOrEmpty(value.ToString())) GetProperty("FromLabel", this._Control.Viewer).SetValue(this._Control.Viewer, Localizer.GetString("Email.Viewer.FromLabel")); else GetProperty("FromLabel", this._Control.Viewer).SetValue(this._Control.Viewer, value.ToString()); } }
        /// <summary>
        /// CcLabel, SubjectLabel and CreatedOnLabel repeat the same pattern. Each default key is
        /// "Email.Viewer." followed by the property name.
        /// </summary>
        public string CcLabel { get { return _Control.Viewer.CcLabel; } set { if (string.IsNullOrEmpty(value.ToString())) GetProperty("CcLabel", this._Control.Viewer).SetValue(this._Control.Viewer, Localizer.GetString("Email.Viewer.CcLabel")); else GetProperty("CcLabel", this._Control.Viewer).SetValue(this._Control.Viewer, value.ToString()); } }
        public string SubjectLabel { get { return _Control.Viewer.SubjectLabel; } set { if (string.IsNullOrEmpty(value.ToString())) GetProperty("SubjectLabel", this._Control.Viewer).SetValue(this._Control.Viewer, Localizer.GetString("Email.Viewer.SubjectLabel")); else GetProperty("SubjectLabel", this._Control.Viewer).SetValue(this._Control.Viewer, value.ToString()); } }
        public string CreatedOnLabel { get { return _Control.Viewer.CreatedOnLabel; } set { if (string.IsNullOrEmpty(value.ToString())) GetProperty("CreatedOnLabel", this._Control.Viewer).SetValue(this._Control.Viewer, Localizer.GetString("Email.Viewer.CreatedOnLabel")); else GetProperty("CreatedOnLabel", this._Control.Viewer).SetValue(this._Control.Viewer, value.ToString()); } }
        /// <summary>
        /// Both caption setters write to Viewer.TreatedButton and then re-assign the viewer through
        /// SetDirtyViewer.
        /// </summary>
        public string TreatedButtonSetAsTreatedText { get { return _Control.Viewer.TreatedButton.SetAsTreatedText; } set { _Control.Viewer.TreatedButton.SetAsTreatedText = value; SetDirtyViewer(); } }
        public string TreatedButtonSetAsNotTreatedText { get { return _Control.Viewer.TreatedButton.SetAsNotTreatedText; } set { _Control.Viewer.TreatedButton.SetAsNotTreatedText = value; SetDirtyViewer(); } }


        /* Panels */
        public bool DocumentHeadersVisible { get { return _Control.Viewer.DocumentHeadersVisible; } set { _Control.Viewer.DocumentHeadersVisible = value; SetDirtyViewer(); } }
        public bool DocumentPropertiesVisible { get { return _Control.Viewer.DocumentPropertiesVisible; } set { _Control.Viewer.DocumentPropertiesVisible = value; SetDirtyViewer(); } }
        /// <summary>
        /// Writing this changes whether the next GetSortedActionItems build lists OpenButtonText.
        /// </summary>
        public bool OpenButtonVisible { get { return _Control.Viewer.OpenButton.Visible; } set { _Control.Viewer.OpenButton.Visible = value; SetDirtyViewer(); } }
        /// <summary>
        /// Writing this changes whether the next build lists the two treated-button captions.
        /// </summary>
        public bool TreatedButtonVisible { get { return _Control.Viewer.TreatedButton.Visible; } set { _Control.Viewer.TreatedButton.Visible = value; SetDirtyViewer(); } }



        /* Editor */


        /* Header */
        public string HeadersFromText { get { return _Control.Editor.Headers.From.Text; } set { _Control.Editor.Headers.From.Text = value; SetDirtyEditor(); } }
        /// <summary>
        /// Reads true only when the From field is both visible and enabled. For example, Visible
        /// true with Enabled false reads as false, and writing true then sets both flags to true.
        /// Writing false hides and disables the field together.
        /// </summary>
        public bool HeadersFromVisibleAndEnabled { get { if (_Control.Editor.Headers.From.Visible) return _Control.Editor.Headers.From.Enabled; else return false; } set { _Control.Editor.Headers.From.Visible = value; this._Control.Editor.Headers.From.Enabled = value; SetDirtyEditor(); } }


        /// <summary>
        /// This is the only setter that also calls Subject.MarkViewStateDirty before the editor is
        /// re-assigned through its descriptor.
        /// </summary>
        public string HeadersSubjectText { get { return _Control.Editor.Headers.Subject.Text; } set { _Control.Editor.Headers.Subject.Text = value; this._Control.Editor.Headers.Subject.MarkViewStateDirty(); SetDirtyEditor(); } }
        /// <summary>
        /// Sets only the subject field's enablement and leaves its visibility unchanged.
        /// </summary>
        public bool HeadersSubjectEnabled { get { return _Control.Editor.Headers.Subject.Enabled; } set { _Control.Editor.Headers.Subject.Enabled = value; SetDirtyEditor(); } }


        /* Properties */
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        public string SignatureFile { get { return _Control.Editor.SignatureFile; } set { _Control.Editor.SignatureFile = value; SetDirtyEditor(); } }


        /* Panels */
        public bool TemplatesVisible { get { return _Control.Editor.Templates.Visible; } set { _Control.Editor.Templates.Visible = value; SetDirtyEditor(); } }
        /// <summary>
        /// The property grid edits this path with FolderPathEditor, given as the UITypeEditor to
        /// use.
        /// </summary>
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        public string TemplatesResourcesUrl { get { return _Control.Editor.Templates.ResourcesUrl; } set { _Control.Editor.Templates.ResourcesUrl = value; SetDirtyEditor(); } }
        public bool TemplatesSearchSubFolders { get { return _Control.Editor.Templates.SearchSubFolders; } set { _Control.Editor.Templates.SearchSubFolders = value; SetDirtyEditor(); } }
        /// <summary>
        /// The extensions are kept as the single string typed in the panel; this class neither
        /// splits nor checks it.
        /// </summary>
        public string TemplatesExtensions { get { return _Control.Editor.Templates.Extensions; } set { _Control.Editor.Templates.Extensions = value; SetDirtyEditor(); } }


        /* Parameters - Usage */
        public bool AttachmentsUserAttachmentsEnabled { get { return _Control.Editor.Attachments.UserAttachmentsEnabled; } set { _Control.Editor.Attachments.UserAttachmentsEnabled = value; SetDirtyEditor(); } }
        /// <summary>
        /// Writing this changes whether the next build lists the three server-attachment entries.
        /// </summary>
        public bool AttachmentsServerAttachmentsVisible { get { return _Control.Editor.Attachments.ServerAttachments.Visible; } set { _Control.Editor.Attachments.ServerAttachments.Visible = value; SetDirtyEditor(); } }
        /// <summary>
        /// Uses the same folder editor as TemplatesResourcesUrl.
        /// </summary>
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        public string AttachmentsServerAttachmentsResourcesUrl { get { return _Control.Editor.Attachments.ServerAttachments.ResourcesUrl; } set { _Control.Editor.Attachments.ServerAttachments.ResourcesUrl = value; SetDirtyEditor(); } }
        public bool AttachmentsServerAttachmentsSearchSubFolders { get { return _Control.Editor.Attachments.ServerAttachments.SearchSubFolders; } set { _Control.Editor.Attachments.ServerAttachments.SearchSubFolders = value; SetDirtyEditor(); } }
        public string AttachmentsServerAttachmentsExtensions { get { return _Control.Editor.Attachments.ServerAttachments.Extensions; } set { _Control.Editor.Attachments.ServerAttachments.Extensions = value; SetDirtyEditor(); } }
        /// <summary>
        /// The host, user and password setters pass the value to Editor.SmtpServer as given; none
        /// of them trims or checks it.
        /// </summary>
        public string SmtpServerHost { get { return _Control.Editor.SmtpServer.Host; } set { _Control.Editor.SmtpServer.Host = value; SetDirtyEditor(); } }
        public string SmtpServerUser { get { return _Control.Editor.SmtpServer.User; } set { _Control.Editor.SmtpServer.User = value; SetDirtyEditor(); } }
        /// <summary>
        /// PasswordPropertyText(true) makes the property grid show this value masked; the setter
        /// still passes the plain string to SmtpServer.Password.
        /// </summary>
        [PasswordPropertyText(true)]
        public string SmtpServerPassword { get { return _Control.Editor.SmtpServer.Password; } set { _Control.Editor.SmtpServer.Password = value; SetDirtyEditor(); } }
        /// <summary>
        /// UrlProperty marks the value as a URL for the designer, and FilterUrlEditor is the grid
        /// editor used to pick it.
        /// </summary>
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor)), UrlProperty()]
        public string NavigateUrl { get { return _Control.Editor.NavigateUrl; } set { _Control.Editor.NavigateUrl = value; SetDirtyEditor(); } }
        /// <summary>
        /// Listed in the same decoded group as NavigateUrl and stored on Editor.IsBodyHtml.
        /// </summary>
        public bool IsBodyHtml { get { return _Control.Editor.IsBodyHtml; } set { _Control.Editor.IsBodyHtml = value; SetDirtyEditor(); } }
        #endregion Shared
        #endregion Properties


        #region Methods
        /// <summary>
        /// Looks up a property of _Control by name through TypeDescriptor; it is used for
        /// "Presentation", "Editor" and "Viewer". Writing through the returned descriptor, rather
        /// than assigning directly, lets the designer's change service see the write when the
        /// control is sited.
        /// </summary>
        PropertyDescriptor GetProperty(string propName)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(_Control)[propName];
            // An unknown name throws ArgumentException with that name as ParamName, so a
            // misspelled name fails on the first setter call instead of being ignored.
            if (pd == null)
                throw new ArgumentException("Bad property name.", propName);
            return pd;
        }

        /// <summary>
        /// The same lookup against any object. The label setters pass _Control.Viewer so that the
        /// viewer's own properties are found.
        /// </summary>
        PropertyDescriptor GetProperty(string propName, object control)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(control)[propName];
            if (pd == null)
                throw new ArgumentException("Bad property name.", propName);
            return pd;
        }

        /// <summary>
        /// Called at the end of every Editor-side setter, after the value is written, so the
        /// re-assignment carries the updated sub-object.
        /// </summary>
        void SetDirtyEditor()
        {
            this.SetDirtyControl("Editor", _Control.Editor);
        }

        /// <summary>
        /// Called the same way by every Viewer-side setter except the label setters and
        /// Presentation.
        /// </summary>
        void SetDirtyViewer()
        {
            this.SetDirtyControl("Viewer", _Control.Viewer);
        }

        /// <summary>
        /// Assigns through the control's "Editor" or "Viewer" descriptor twice, first with
        /// null and then with the same object. Setting a property descriptor to a value it already
        /// holds may not be seen as a change. The null write makes the second write a real change,
        /// so the designer records the sub-object as modified and persists it. Removing the null
        /// step, or swapping the order, would leave the control's property equal to what it was
        /// before.
        /// </summary>
        void SetDirtyControl(string propertyName, object value)
        {
            // The descriptor is looked up for each of the two writes, and a name the control lacks
            // throws before anything changes.
            this.GetProperty(propertyName).SetValue(_Control, null);
            this.GetProperty(propertyName).SetValue(_Control, value);
        }

        public void EditItems()
        {
            // Passes the designer, the control and a name from ResourceDecoder to
            // DesignerHelper.EditValue, which does the editing.
            DesignerHelper.EditValue(_ControlDesigner, _Control, ResourceDecoder.DecodeString(-507856766));
        }
        #endregion Methods
    }
}

/*
 * Supplies the design-time smart-tag panel for the email editor control. GetSortedActionItems
 * builds the groups and entries, and each entry names one of the public properties below by
 * string. Those properties read straight from the control. They write in one of two ways: into a
 * nested settings object (headers, templates, attachments, SMTP server) followed by
 * SetDirtyControl, or to a top-level control property through its PropertyDescriptor. Both write
 * paths depend on GetProperty, which looks up descriptors on the control instance and throws when
 * a name is missing.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Web.UI.Design;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Utils;
using System.Reflection;


namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Holds the control and its designer for the life of the list. The panel binds entries to the
    /// properties below by name, so renaming a property requires changing the matching string in
    /// GetSortedActionItems.
    /// </summary>
    public class Email_EditorActions : DesignerActionList
    {
        #region Members
        /// <summary>
        /// The control being edited, cast once from the designer's component; every getter and
        /// setter below works on this instance.
        /// </summary>
        private Email_Editor email;
        /// <summary>
        /// Kept so that EditItems can ask the designer to open its property view for the control.
        /// </summary>
        private Email_EditorDesigner emailDesigner;
        #endregion

        #region Constructors
        // Constructor
        public Email_EditorActions(Email_EditorDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            // Set the main control
            this.email = (Email_Editor)controlDesigner.Component;

            // Every style block of the control that still has the control's own class
            // ("container-hc") gets this one as soon as the action list is created; a class that
            // the developer set on a style is kept.
            if (this.email.CssClass == "container-hc") this.email.CssClass = Constants.CSS_CLASS_MANUAL;
            // Each nested style is compared and replaced on its own, so one style can be changed
            // while another keeps its class; the comparison is exact, so a class differing only in
            // letter case is left as it is.
            if (this.email.AttachPanelStyle.CssClass == "container-hc") this.email.AttachPanelStyle.CssClass = Constants.CSS_CLASS_MANUAL;
            if (this.email.ButtonPanelStyle.CssClass == "container-hc") this.email.ButtonPanelStyle.CssClass = Constants.CSS_CLASS_MANUAL;
            if (this.email.ControlStyle.CssClass == "container-hc") this.email.ControlStyle.CssClass = Constants.CSS_CLASS_MANUAL;
            if (this.email.ParametersPanelInputStyle.CssClass == "container-hc") this.email.ParametersPanelInputStyle.CssClass = Constants.CSS_CLASS_MANUAL;
            if (this.email.ParametersPanelLabelStyle.CssClass == "container-hc") this.email.ParametersPanelLabelStyle.CssClass = Constants.CSS_CLASS_MANUAL;
            if (this.email.ParametersPanelStyle.CssClass == "container-hc") this.email.ParametersPanelStyle.CssClass = Constants.CSS_CLASS_MANUAL;

            // The designer is stored after the style updates; the base constructor has already
            // received the same component.
            this.emailDesigner = controlDesigner;
        }
        #endregion

        #region Get Sorted Action Items

        /// <summary>
        /// Builds a new collection on every call, so the conditional sections reflect the control's
        /// values at the moment the panel asks for its items. The panel groups entries by their
        /// category string, and each header joins the group with the same category.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Content
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Boxes ---------------------------------------------  SMTP SERVER   -----------------------------------------------------
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(Constants.HEADER_SERVERS), Localizer.GetString(Constants.HEADER_VALUES)));
            // The first argument must exactly match a public property name on this class, because
            // the panel resolves it by name; the other arguments are display name, category and
            // description, all looked up through Localizer.
            items.Add(new DesignerActionPropertyItem(
                "SmtpServerHost",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.Host"),
                Localizer.GetString(Constants.HEADER_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.Host.Description")
                ));
            items.Add(new DesignerActionPropertyItem(
                "SmtpServerUser",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.User"),
                Localizer.GetString(Constants.HEADER_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.User.Description")
                ));
            // The matching property carries PasswordPropertyText, so the value is masked where it
            // is edited.
            items.Add(new DesignerActionPropertyItem(
                "SmtpServerPassword",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.Password"),
                Localizer.GetString(Constants.HEADER_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SmtpServer.Password.Description")
                ));

            // Boxes ---------------------------------------------  HEADERS   -----------------------------------------------------
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(Constants.HEADER_HEADERS), Localizer.GetString(Constants.GROUP_STYLES)));
            items.Add(new DesignerActionPropertyItem(
                "HeadersFromText",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.From.Text"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.From.Text.Description")
                ));
            items.Add(new DesignerActionPropertyItem(
                "HeadersFromVisibleAndEnabled",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.From.VisibleAndEnabled"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.From.VisibleAndEnabled.Description")
                ));
            items.Add(new DesignerActionPropertyItem(
                "HeadersSubjectText",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.Subject.Text"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.Subject.Text.Description")
                ));
            items.Add(new DesignerActionPropertyItem(
                "HeadersSubjectEnabled",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.Subject.Enabled"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Headers.Subject.Enabled.Description")
                ));
            // Placed with the header entries by its category, although its setter writes the
            // control's own SignatureFile property rather than going through Headers.
            items.Add(new DesignerActionPropertyItem(
                "SignatureFile",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SignatureFile"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.SignatureFile.Description")
                ));
            
            // Boxes ---------------------------------------------  ATTACHMENTS   -----------------------------------------------------
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(Constants.HEADER_ATTACHMENTS), Localizer.GetString(Constants.GROUP_VALUES)));
            // The attachments section is the only one here that uses GROUP_VALUES as its category.
            items.Add(new DesignerActionPropertyItem(
                "AttachmentsUserAttachmentsEnabled",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.UserAttachmentsEnabled"),
                Localizer.GetString(Constants.GROUP_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.UserAttachmentsEnabled.Description")
                ));
            items.Add(new DesignerActionPropertyItem(
                "AttachmentsServerAttachmentsVisible",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.Visible"),
                Localizer.GetString(Constants.GROUP_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.Visible.Description")
                ));
            // Reads the control's current ServerAttachments.Visible. When it is false, the three
            // server-attachment entries are left out of this build of the list, but their values
            // stay on the control.
            if (AttachmentsServerAttachmentsVisible)
            {
                items.Add(new DesignerActionPropertyItem(
                    "AttachmentsServerAttachmentsResourcesUrl",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.ResourcesUrl"),
                    Localizer.GetString(Constants.GROUP_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.ResourcesUrl.Description")
                    ));
                items.Add(new DesignerActionPropertyItem(
                    "AttachmentsServerAttachmentsSearchSubFolders",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.SearchSubfolders"),
                    Localizer.GetString(Constants.GROUP_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.SearchSubfolders.Description")
                    ));
                items.Add(new DesignerActionPropertyItem(
                    "AttachmentsServerAttachmentsExtensions",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.Extensions"),
                    Localizer.GetString(Constants.GROUP_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Attachments.ServerAttachments.Extensions.Description")
                    ));
            }


            // Boxes ---------------------------------------------  TEMPLATES   -----------------------------------------------------
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(Constants.HEADER_TEMPLATES), Localizer.GetString(Constants.HEADER_VALUES)));
            items.Add(new DesignerActionPropertyItem(
                "TemplatesVisible",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.Visible"),
                Localizer.GetString(Constants.HEADER_VALUES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.Visible.Description")
                ));
            // Same rule as for attachments: the templates folder, subfolder and extension entries
            // appear only while Templates.Visible is true when the list is built.
            if (TemplatesVisible)
            {
                items.Add(new DesignerActionPropertyItem(
                    "TemplatesResourcesUrl",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.ResourcesUrl"),
                    Localizer.GetString(Constants.HEADER_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.ResourcesUrl.Description")
                    ));
                items.Add(new DesignerActionPropertyItem(
                    "TemplatesSearchSubFolders",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.SearchSubfolders"),
                    Localizer.GetString(Constants.HEADER_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.SearchSubfolders.Description")
                    ));
                items.Add(new DesignerActionPropertyItem(
                    "TemplatesExtensions",
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.Extensions"),
                    Localizer.GetString(Constants.HEADER_VALUES),
                    Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.Templates.Extensions.Description")
                    ));
            }

            // Boxes ---------------------------------------------  NAVIGATION   -----------------------------------------------------
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(Constants.GROUP_MODIFICATORS), Localizer.GetString(Constants.GROUP_STYLES)));
            // Navigation and the IsBodyHtml entry share the GROUP_STYLES category with the header
            // entries.
            items.Add(new DesignerActionPropertyItem(
                "NavigateUrl",
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.NavigateUrl"),
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("Zaltevan.Sdk.Builders.Controls.Email_Editor.NavigateUrl.Description")
                ));

            // Unlike the other entries, the display name is the literal property name, and the
            // description is looked up with the key "IsBodyHtml".
            items.Add(new DesignerActionPropertyItem(
                "IsBodyHtml",
                "IsBodyHtml",
                Localizer.GetString(Constants.GROUP_STYLES),
                Localizer.GetString("IsBodyHtml")
                ));

            // Return
            return items;
        }
        #endregion


        #region Properties Headers
        /// <summary>
        /// Changes the nested From text and then reassigns the whole Headers object through its
        /// descriptor, so the edit goes through the control's property system and not only into the
        /// nested object.
        /// </summary>
        public string HeadersFromText
        {
            get { return this.email.Headers.From.Text; }
            set { this.email.Headers.From.Text = value; SetDirtyControl("Headers", this.email.Headers); }
        }

        public bool HeadersFromVisibleAndEnabled
        {
            // True only when From is both visible and enabled. For example, Visible true with
            // Enabled false reads as false, and setting true then makes both true.
            get { return this.email.Headers.From.Visible && this.email.Headers.From.Enabled; }
            set { this.email.Headers.From.Visible = value; this.email.Headers.From.Enabled = value; SetDirtyControl("Headers", this.email.Headers); }
        }

        public string HeadersSubjectText
        {
            get { return this.email.Headers.Subject.Text; }
            set { this.email.Headers.Subject.Text = value; SetDirtyControl("Headers", this.email.Headers); }
        }

        /// <summary>
        /// Covers only Enabled for the subject; unlike From, its visibility is not touched here.
        /// </summary>
        public bool HeadersSubjectEnabled
        {
            get { return this.email.Headers.Subject.Enabled; }
            set { this.email.Headers.Subject.Enabled = value; SetDirtyControl("Headers", this.email.Headers); }
        }
        #endregion

        #region Properties Templates
        /// <summary>
        /// The editor type named in the attribute supplies the value picker for this entry.
        /// </summary>
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        public String SignatureFile
        {
            get { return this.email.SignatureFile; }
            // SignatureFile is a top-level control property, so it is written directly through its
            // descriptor without the null-then-value pass of SetDirtyControl.
            set { GetProperty("SignatureFile").SetValue(this.email, value); }
        }

        /// <summary>
        /// Besides updating the control, this value decides whether the three template entries
        /// appear the next time GetSortedActionItems runs.
        /// </summary>
        public bool TemplatesVisible
        {
            get { return this.email.Templates.Visible; }
            set { this.email.Templates.Visible = value; SetDirtyControl("Templates", this.email.Templates); }
        }

        /// <summary>
        /// FolderPathEditor supplies the folder picker for this string; the setter stores whatever
        /// string it returns.
        /// </summary>
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        public string TemplatesResourcesUrl
        {
            get { return this.email.Templates.ResourcesUrl; }
            set { this.email.Templates.ResourcesUrl = value; SetDirtyControl("Templates", this.email.Templates); }
        }

        public bool TemplatesSearchSubFolders
        {
            get { return this.email.Templates.SearchSubFolders; }
            set { this.email.Templates.SearchSubFolders = value; SetDirtyControl("Templates", this.email.Templates); }
        }

        public string TemplatesExtensions
        {
            get { return this.email.Templates.Extensions; }
            set { this.email.Templates.Extensions = value; SetDirtyControl("Templates", this.email.Templates); }
        }
        #endregion

        #region Properties Attachments
        /// <summary>
        /// Each attachments setter changes one field of the nested object and then reassigns the
        /// whole Attachments object through SetDirtyControl.
        /// </summary>
        public bool AttachmentsUserAttachmentsEnabled
        {
            get { return this.email.Attachments.UserAttachmentsEnabled; }
            set { this.email.Attachments.UserAttachmentsEnabled = value; SetDirtyControl("Attachments", this.email.Attachments); }
        }

        /// <summary>
        /// Also decides whether the three server-attachment entries are included the next time the
        /// item list is built.
        /// </summary>
        public bool AttachmentsServerAttachmentsVisible
        {
            get { return this.email.Attachments.ServerAttachments.Visible; }
            set { this.email.Attachments.ServerAttachments.Visible = value; SetDirtyControl("Attachments", this.email.Attachments); }
        }

        /// <summary>
        /// Uses the same folder picker as TemplatesResourcesUrl, but stores the value under
        /// Attachments.ServerAttachments.
        /// </summary>
        [Editor(typeof(FolderPathEditor), typeof(UITypeEditor))]
        public string AttachmentsServerAttachmentsResourcesUrl
        {
            get { return this.email.Attachments.ServerAttachments.ResourcesUrl; }
            set { this.email.Attachments.ServerAttachments.ResourcesUrl = value; SetDirtyControl("Attachments", this.email.Attachments); }
        }

        public bool AttachmentsServerAttachmentsSearchSubFolders
        {
            get { return this.email.Attachments.ServerAttachments.SearchSubFolders; }
            set { this.email.Attachments.ServerAttachments.SearchSubFolders = value; SetDirtyControl("Attachments", this.email.Attachments); }
        }

        public string AttachmentsServerAttachmentsExtensions
        {
            get { return this.email.Attachments.ServerAttachments.Extensions; }
            set { this.email.Attachments.ServerAttachments.Extensions = value; SetDirtyControl("Attachments", this.email.Attachments); }
        }

        #endregion



        #region Properties SmtpServer
        /// <summary>
        /// The SMTP setters follow the same pattern, reassigning the whole SmtpServer object after
        /// each field change.
        /// </summary>
        public string SmtpServerHost
        {
            get { return this.email.SmtpServer.Host; }
            set { this.email.SmtpServer.Host = value; SetDirtyControl("SmtpServer", this.email.SmtpServer); }
        }

        public string SmtpServerUser
        {
            get { return this.email.SmtpServer.User; }
            set { this.email.SmtpServer.User = value; SetDirtyControl("SmtpServer", this.email.SmtpServer); }
        }

        /// <summary>
        /// The attribute only masks how the value is displayed; the getter still returns the stored
        /// plain string.
        /// </summary>
        [PasswordPropertyText(true)]
        public string SmtpServerPassword
        {
            get { return this.email.SmtpServer.Password; }
            set { this.email.SmtpServer.Password = value; SetDirtyControl("SmtpServer", this.email.SmtpServer); }
        }
        #endregion

        #region Properties - Navigation
        // True if the control need the url of the next page to navigate
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [UrlProperty()]
        public String NavigateUrl
        {
            get { return this.email.NavigateUrl; }
            // Written through the descriptor looked up by name, so a control without a NavigateUrl
            // property makes this setter throw ArgumentException.
            set { GetProperty("NavigateUrl").SetValue(this.email, value); }
        }
        #endregion


        #region Properties Display
        public bool IsBodyHtml
        {
            get { return this.email.IsBodyHtml; }
            // Top-level boolean written directly through its descriptor, like SignatureFile and
            // NavigateUrl.
            set { GetProperty("IsBodyHtml").SetValue(this.email, value); }
        }
        #endregion

        // HELPERS
        private PropertyDescriptor GetProperty(string propName)
        {
            // Properties are read from the control instance, so the descriptors include any that
            // are added or filtered for that instance. The collection indexer matches names
            // case-sensitively and returns null when no property matches.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.email)[propName];
            if (prop == null)
            {
                // The message is fixed and the missing name is passed as the parameter name, so
                // the caller can see which lookup failed.
                throw new ArgumentException("Prop not found", propName);
            }
            return prop;
        }

        private void SetDirtyControl(String propName, Object val)
        {
            // Writes null first and then the same object, so the descriptor performs two
            // assignments while the reference ends unchanged. The named property must therefore
            // accept null without failing. Example: after HeadersSubjectText changes, Headers is
            // set to null and then back to the same Headers instance, which already carries the
            // new subject.
            this.GetProperty(propName).SetValue(this.email, null);
            // The descriptor is looked up a second time rather than reused; both lookups return
            // the same property for the same name.
            this.GetProperty(propName).SetValue(this.email, val);
        }


        // LAUNCHING PROPERTIES BUILDER
        public void EditItems()
        {
            // Asks the designer to show the control's properties with "SmtpServerHost" as the
            // named starting property; none of the items built in GetSortedActionItems refers to
            // this method.
            this.emailDesigner.DisplayDesignerProperties(this.email, "SmtpServerHost");
        }
    }
}

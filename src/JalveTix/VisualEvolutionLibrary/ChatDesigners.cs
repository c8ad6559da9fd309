/*
 * Adds a design-time smart-tag panel for the Chat web control. ChatDesigner lazily builds its
 * action lists once and appends a ChatActions instance bound to itself. ChatActions lists header
 * and property rows whose names must match its own public properties. Those properties read the
 * Chat control directly but write through TypeDescriptor property descriptors so the designer sees
 * the change. EditItems calls back into the designer by reflection to show the control's
 * properties.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Web.UI.Design.WebControls;
    using JalveTix.VisualEvolutionLibrary.Base;

    /// <summary>
    /// Action list for one Chat component; it is created only from ChatDesigner.ActionLists, which
    /// caches it, so its constructor runs once per designer.
    /// </summary>
    public class ChatActions : DesignerActionList
    {
        private readonly Chat _control;
        private readonly ChatDesigner _designer;

        /// <summary>
        /// The cast throws InvalidCastException if the designer's component is not a Chat, so this
        /// list is only valid with ChatDesigner.
        /// </summary>
        public ChatActions(ChatDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            this._control = (Chat)controlDesigner.Component;

            //apply MW styles
            this._control.CssClass = "MWBody";
            // These style classes are assigned straight on the control, not through a
            // PropertyDescriptor as the setters below do.
            this._control.BodyPanelStyle.CssClass = "MWBodyTextArea";
            this._control.ParametersPanelStyle.CssClass = "MWControlTextBox";

            this._designer = controlDesigner;
        }

        /// <summary>
        /// Rows are grouped by category string, so each property item's category must equal its
        /// header's category text, and each first argument must name a public property of this
        /// class.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("Common"),
                I18n.Localizer.GetString("While editing")));

            items.Add(new DesignerActionPropertyItem("ShowProperties",
                   I18n.Localizer.GetString("Show properties"),
                   I18n.Localizer.GetString("While editing"),
                   I18n.Localizer.GetString("This option allows to configure the control inline while editing.")));

            items.Add(new DesignerActionPropertyItem("Multimedia",
                   I18n.Localizer.GetString("Multimedia"),
                   I18n.Localizer.GetString("While editing"),
                   I18n.Localizer.GetString("Indicates whether multimedia content is supported.")));




            // A second group holds the template settings.
            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("Templates"),
                I18n.Localizer.GetString("Component behavior")));

            items.Add(new DesignerActionPropertyItem("TemplatesVisible",
                    I18n.Localizer.GetString("Visible"),
                    I18n.Localizer.GetString("Component behavior"),
                    I18n.Localizer.GetString("The component will list template documents and make them available to users.")));

            // The label, URL and extensions rows appear only while the Templates sub-object is
            // visible; with it hidden, only its Visible toggle is listed.
            if (this.TemplatesVisible)
            {
                items.Add(new DesignerActionPropertyItem("TemplatesLabelText",
                    I18n.Localizer.GetString("Label text"),
                    I18n.Localizer.GetString("Component behavior"),
                    I18n.Localizer.GetString("A label with the provided text will precede the rendered component.")));

                items.Add(new DesignerActionPropertyItem("TemplatesResourcesUrl",
                    I18n.Localizer.GetString("Resources URL"),
                    I18n.Localizer.GetString("Component behavior"),
                    I18n.Localizer.GetString("A valid directory path to the documents to be offered.")));

                items.Add(new DesignerActionPropertyItem("TemplatesExtensions",
                    I18n.Localizer.GetString("Allowed extensions"),
                    I18n.Localizer.GetString("Component behavior"),
                    I18n.Localizer.GetString("A comma separated list with supported extentions such as .doc,.txt,.gif. If not provided, it will accept all extensions.")));


            }

            return items;
        }

        public Boolean TemplatesVisible
        {
            get
            {
                return this._control.Templates.Visible;
            }
            set
            {
                this._control.Templates.Visible = value;
                // Visible is changed on the Templates object in place, so the object is pushed
                // back through its descriptor for the designer to record a change on Templates.
                this.SetDirtyControl("Templates", _control.Templates);
            }
        }

        public Boolean SaveConversationVisible
        {
            get
            {
                return this._control.SaveConversationButton.Visible;
            }
            set
            {
                this._control.SaveConversationButton.Visible = value;
                this.SetDirtyControl("SaveConversationButton", _control.SaveConversationButton);
            }
        }

        [System.ComponentModel.Editor(typeof(FolderPathEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TemplatesLabelText
        {
            get
            {
                return this._control.Templates.Label;
            }
            set
            {
                this._control.Templates.Label = value;
                this.SetDirtyControl("Templates", _control.Templates);
            }
        }

        [System.ComponentModel.Editor(typeof(FolderPathEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TemplatesResourcesUrl
        {
            get
            {
                return this._control.Templates.ResourcesUrl;
            }
            set
            {
                this._control.Templates.ResourcesUrl = value;
                this.SetDirtyControl("Templates", _control.Templates);
            }
        }

        public Boolean TemplatesSearchSubfolders
        {
            get
            {
                return this._control.Templates.SearchSubFolders;
            }
            set
            {
                this._control.Templates.SearchSubFolders = value;
                this.SetDirtyControl("Templates", _control.Templates);
            }
        }

        public String TemplatesExtensions
        {
            get
            {
                return this._control.Templates.Extensions;
            }
            set
            {
                this._control.Templates.Extensions = value;
                this.SetDirtyControl("Templates", _control.Templates);
            }
        }

        public Boolean ShowProperties
        {
            get
            {
                return this._control.ShowProperties;
            }
            set
            {
                // Written through the descriptor rather than the field so the change goes through
                // the component's property machinery like any property-grid edit.
                GetProperty("ShowProperties").SetValue(this._control, value);
            }
        }

        public Boolean Multimedia
        {
            get
            {
                return this._control.Multimedia;
            }
            set
            {
                GetProperty("Multimedia").SetValue(this._control, value);
            }
        }

        /// <summary>
        /// Looks up a property by name on the Chat control's type descriptor and throws
        /// ArgumentException when no such property exists.
        /// </summary>
        private PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(this._control)[propertyName];
            if (property != null)
                return property;
            else
                throw new System.ArgumentException("Member_does_not_exist", propertyName);
        }

        /// <summary>
        /// Writes null and then the given object through the same descriptor, so the property must
        /// have a setter that accepts null. The second write restores the object that was edited in
        /// place.
        /// </summary>
        private void SetDirtyControl(string propertyName, object value)
        {
            this.GetProperty(propertyName).SetValue(this._control, null);
            this.GetProperty(propertyName).SetValue(this._control, value);
        }

        /// <summary>
        /// Uses reflection because Editor_DoEditItems is private on the designer; renaming that
        /// method breaks this only at run time.
        /// </summary>
        public void EditItems()
        {
            this._designer.GetType().InvokeMember("Editor_DoEditItems", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, this._designer, new object[] { this._control });
        }
    }

    /// <summary>
    /// Marked to support a preview control, so the design surface can render from a preview copy
    /// rather than the live component.
    /// </summary>
    [System.Web.UI.Design.SupportsPreviewControl(true)]
    public class ChatDesigner : CompositeControlDesigner
    {
        /// <summary>
        /// Lets the user resize the control on the design surface.
        /// </summary>
        public override bool AllowResize
        {
            get
            {
                return true;
            }
        }

        private DesignerActionListCollection _actions;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on first access only; later calls return the same collection, so base
                // lists come first and ChatActions last.
                if (this._actions == null)
                {
                    this._actions = new DesignerActionListCollection();
                    this._actions.AddRange(base.ActionLists);

                    this._actions.Add(new ChatActions(this));
                }

                return this._actions;
            }
        }

        /// <summary>
        /// Run by the action list's EditItems: selects the control and opens the Properties window
        /// on it.
        /// </summary>
        private void Editor_DoEditItems(IComponent control)
        {
            this.DisplayDesignerProperties(control, null);
        }
    }



}

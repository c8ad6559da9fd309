/*
 * Adds a design-time smart-tag panel for the Chat_Viewer control, with the same structure as the
 * Chat designer. Chat_ViewerDesigner builds its action lists once and appends a Chat_ViewerActions
 * bound to itself. That list offers a single ShowProperties row, read from the control and written
 * through its PropertyDescriptor. EditItems reaches the designer's private Editor_DoEditItems by
 * reflection.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Web.UI.Design.WebControls;

    public class Chat_ViewerActions : DesignerActionList
    {
        private readonly Chat_Viewer _control;
        private readonly Chat_ViewerDesigner _designer;

        /// <summary>
        /// Throws InvalidCastException if the designer's component is not a Chat_Viewer.
        /// </summary>
        public Chat_ViewerActions(Chat_ViewerDesigner controlDesigner)
                    : base(controlDesigner.Component)
        {
            this._control = (Chat_Viewer)controlDesigner.Component;

            //apply MW styles
            this._control.CssClass = "MWBody";
            // Assigned directly on the control each time this list is constructed, which
            // ActionLists limits to once per designer.
            this._control.BodyPanelStyle.CssClass = "MWBodyTextArea";
            this._control.ParametersPanelStyle.CssClass = "MWControlTextBox";

            this._designer = controlDesigner;
        }

        /// <summary>
        /// Only one group and one row: the ShowProperties item name must match the public property
        /// below.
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

            return items;
        }

        public Boolean ShowProperties
        {
            get
            {
                return this._control.ShowProperties;
            }
            set
            {
                // The write goes through the descriptor so it is handled like a property-grid
                // edit.
                GetProperty("ShowProperties").SetValue(this._control, value);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the control's type descriptor has no property of that
        /// name.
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
        /// Sets the property to null and back, so the property must accept null.
        /// </summary>
        private void SetDirtyControl(string propertyName, object value)
        {
            this.GetProperty(propertyName).SetValue(this._control, null);
            this.GetProperty(propertyName).SetValue(this._control, value);
        }

        public void EditItems()
        {
            // The method name string must match the designer's private method exactly; a mismatch
            // fails only at run time.
            this._designer.GetType().InvokeMember("Editor_DoEditItems", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, this._designer, new object[] { this._control });
        }
    }

    [System.Web.UI.Design.SupportsPreviewControl(true)]
    public class Chat_ViewerDesigner : CompositeControlDesigner
    {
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
                // The collection is created on first access and reused, with the base lists ahead
                // of this control's list.
                if (this._actions == null)
                {
                    this._actions = new DesignerActionListCollection();
                    this._actions.AddRange(base.ActionLists);

                    this._actions.Add(new Chat_ViewerActions(this));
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

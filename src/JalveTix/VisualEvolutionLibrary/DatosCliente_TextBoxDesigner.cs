/*
 * Gives the data-client text box a resizable designer and a smart-tag task for choosing its
 * text-box mode. On first access the designer creates its action-list collection, copies in the
 * base lists and adds one list bound to the control. That list shows a header and a TipoTextBox
 * item under the data sheet category. The mode is read from the control and written through its
 * property descriptor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Defines designer support for a TextBox control.
    /// </summary>
    [System.Web.UI.Design.SupportsPreviewControl(true)]
    public class DatosCliente_TextBoxDesigner : Base.ControlDatosClienteDesigner
    {
        private DesignerActionListCollection actionLists;

        /// <summary>
        /// Always true, so the design surface lets the control be resized.
        /// </summary>
        public override Boolean AllowResize { get { return true; } }

        #region Override - DesignerActionList

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on first access and then reused for the life of the designer.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.AddRange(base.ActionLists);

                    // The component must be a DatosCliente_TextBox; any other type fails this cast
                    // when the lists are first built.
                    DatosCliente_TextBox control = (DatosCliente_TextBox)Component;

                    // Add custom DesignerActionList object here.
                    actionLists.Add(
                        new DatosCliente_TextBoxActions(control));
                }
                return actionLists;
            }
        }

        #endregion
    }

    /// <summary>
    /// Defines action list items for a custom DesignerActionList.
    /// </summary>
    public class DatosCliente_TextBoxActions : DesignerActionList
    {
        DatosCliente_TextBox cControl;

        public DatosCliente_TextBoxActions(DatosCliente_TextBox component)
            : base(component)
        {
            cControl = component;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // Both items use the data sheet category, so the header and the mode property appear
            // together.
            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("ctlDatosCliente_TextBox_Tareas"), AspNetHelper.SettingsControls.sSheetData));
            items.Add(new DesignerActionPropertyItem("TipoTextBox", I18n.Localizer.GetString("ctlDatosCliente_TextBox_Tipo"), AspNetHelper.SettingsControls.sSheetData, I18n.Localizer.GetString("ctlDatosCliente_TextBox_Tipo_Desc")));

            return items;
        }

        /// <summary>
        /// Typed as TextBoxMode, so the panel offers the enum's values as choices.
        /// </summary>
        public System.Web.UI.WebControls.TextBoxMode TipoTextBox
        {
            get { return cControl.TipoTextBox; }
            // Setting through the descriptor routes the change through the component's change
            // notifications instead of assigning the control's property directly.
            set { GetProperty("TipoTextBox").SetValue(cControl, value); }
        }

        private PropertyDescriptor GetProperty(String propertyName)
        {
            // The property is looked up by name on the live control; a missing name raises
            // ArgumentException naming it.
            PropertyDescriptor property = TypeDescriptor.GetProperties(cControl)[propertyName];
            if (property == null)
                throw new ArgumentException(AspNetHelper.SettingsControls.PROP_NAME_DOES_NOT_EXIST, propertyName);

            return property;
        }

    }
}

/*
 * Supplies the smart-tag panel for the customer data text box: a header and one TextBoxType entry
 * that chooses the TextBoxMode. The constructor fills empty CSS classes on the control, its
 * ControlStyle and its LabelStyle. The property wrapper writes back through a PropertyDescriptor.
 */
using JalveTix.VisualEvolutionLibrary.I18n;
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    public class CustomerData_TextBoxActions : DesignerActionList
    {
        /// <summary>
        /// Variables
        /// </summary>
        CustomerData_TextBox _ctlTextBox;

        /// <summary>
        /// Constructors
        /// </summary>
        public CustomerData_TextBoxActions(CustomerData_TextBox component)
            : base(component)
        {
            // Building the panel gives these default CSS classes to the styles the author left
            // without one.
            if (string.IsNullOrEmpty(component.CssClass)) component.CssClass = "Presentation_VisualEvolutionLibrary_Classes_CustomerDataControl";
            if (string.IsNullOrEmpty(component.ControlStyle.CssClass)) component.ControlStyle.CssClass = "Presentation_VisualEvolutionLibrary_Classes_CustomerDataControl";
            if (string.IsNullOrEmpty(component.LabelStyle.CssClass)) component.LabelStyle.CssClass = "Presentation_VisualEvolutionLibrary_Classes_CustomerDataControl_LabelStyle";

            // Kept for the TextBoxType wrapper and GetProperty, both of which act on this
            // instance.
            this._ctlTextBox = component;
        }

        /// <summary>
        /// Mètodos
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Un encabezado
            items.Add(new DesignerActionHeaderItem(Localizer.GetString("CostumerDataText_Actions"), "DesignerActions"));

            // The shared "DesignerActions" category ties this entry to the header above; the
            // member name must match the TextBoxType property below.
            items.Add(new DesignerActionPropertyItem("TextBoxType", Localizer.GetString("CostumerDataText_Actions_TextBoxType"), "DesignerActions", Localizer.GetString("CostumerDataText_Actions_TextBoxType_Desc")));

            return items;
        }
 
        public TextBoxMode TextBoxType
        {
            get { return _ctlTextBox.TextBoxType; }
            set
            {
                // Setting through the descriptor routes the change through the component's type
                // description rather than assigning the property directly.
                GetProperty("TextBoxType").SetValue(this._ctlTextBox, value);
            }
        }

        private PropertyDescriptor GetProperty(string propName)
        {
            // Null for an unknown name; the ArgumentException carries propName as its parameter
            // name.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this._ctlTextBox)[propName];

            if (prop != null)
                return prop;

            throw new ArgumentException(DefaultI18n.Default_ExceptionMessageProperty, propName);
        }
    }
}

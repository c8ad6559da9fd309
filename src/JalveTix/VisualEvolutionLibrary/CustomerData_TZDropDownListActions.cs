/*
 * Supplies the designer smart-tag panel for the time zone drop-down: a header and one editable
 * TimeZonesList entry. Constructing it fills empty CSS classes on the control and on its label,
 * validator and value styles. The property wrapper writes back through the component's
 * PropertyDescriptor.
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
    public class CustomerData_TZDropDownListActions : DesignerActionList
    {
        /// <summary>
        /// Variables
        /// </summary>
        CustomerData_TZDropDownList _control;
        CustomerData_TZDropDownListDesigner _actionListDesigner;

        /// <summary>
        /// Constructors
        /// </summary>
        public CustomerData_TZDropDownListActions(CustomerData_TZDropDownListDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            // Component is the control being designed; the cast throws if the designer is attached
            // to another type.
            this._control = (CustomerData_TZDropDownList)controlDesigner.Component;
            // Creating the panel gives these default CSS classes to the styles the author left
            // without one.
            if (string.IsNullOrEmpty(this._control.CssClass)) this._control.CssClass = "Presentation_VisualEvolutionLibrary_Classes_CustomerDataControl";
            if (string.IsNullOrEmpty(this._control.LabelStyle.CssClass)) this._control.LabelStyle.CssClass = "Presentation_VisualEvolutionLibrary_Classes_CustomerDataControl_LabelStyle";
            if (string.IsNullOrEmpty(this._control.ValidatorStyle.CssClass)) this._control.ValidatorStyle.CssClass = "Presentation_VisualEvolutionLibrary_Classes_VisualEvolutionBase_BaseControl_ValidatorStyle";
            if (string.IsNullOrEmpty(this._control.ValueStyle.CssClass)) this._control.ValueStyle.CssClass = "Presentation_VisualEvolutionLibrary_Classes_DropDown";

            this._actionListDesigner = controlDesigner;
        }

        /// <summary>
        /// Mètodos
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Un encabezado
            items.Add(new DesignerActionHeaderItem(Localizer.GetString("CustomerData_TZDropDownList_Actions_Title"), Localizer.GetString("CustomerData_TZDropDownList_Actions_Desc")));

            // The member name must match the TimeZonesList property on this class, which the panel
            // reads and writes; the category equals the header's, so the entry is grouped under
            // it.
            items.Add(new DesignerActionPropertyItem("TimeZonesList", Localizer.GetString("CustomerData_TZDropDownList_Actions_ZoneList"), Localizer.GetString("CustomerData_TZDropDownList_Actions_Desc"), Localizer.GetString("CustomerData_TZDropDownList_Actions_ZoneList_Desc")));
            return items;
        }
        
        public string TimeZonesList
        {
            get { return _control.TimeZonesList; }
            set 
            {
                // Writing through the PropertyDescriptor instead of assigning the control directly
                // sends the change through the component's type description, where the designer
                // can observe it.
                GetProperty("TimeZonesList").SetValue(this._control, value);
            }
        }

        private PropertyDescriptor GetProperty(string propName)
        {
            // Null for an unknown name; it is turned into an ArgumentException that carries
            // propName as the parameter name.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(_control)[propName];

            if (prop != null)
                return prop;

            throw new ArgumentException(DefaultI18n.Default_ExceptionMessageProperty, propName);
        }

    }
}

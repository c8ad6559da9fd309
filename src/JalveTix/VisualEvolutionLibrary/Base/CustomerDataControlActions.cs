/*
 * Supplies the design-time smart-tag panel for a CustomerDataControl. GetSortedActionItems builds
 * the panel's entries. The CustomerColumn, Key and DefaultValue properties back those entries:
 * they read the control directly and write through the control's PropertyDescriptor, which
 * GetProperty looks up. The Key entry is listed only while the control's bAdditionalData flag is
 * set.
 */
using System;
using System.Text;
using System.Web;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;


using WebControl = System.Web.UI.WebControls;
using HtmlControl = System.Web.UI.HtmlControls;

using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Web.UI;
using System.Reflection;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public class CustomerDataControlActions : System.ComponentModel.Design.DesignerActionList
    {
        /// <summary>
        /// The control whose properties this action list edits; it is the same component that is
        /// passed to the base DesignerActionList.
        /// </summary>
        protected internal CustomerDataControl Control;

        public CustomerDataControlActions(CustomerDataControl component)
            : base(component)
        {
            this.Control = component;
        }
        public override System.ComponentModel.Design.DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // Every item is placed in the "Info" category, so all of them appear under this single
            // header.
            items.Add(new DesignerActionHeaderItem(I18n.Localizer.GetString("ctlCustomerDataControlActions_Title"), "Info"));
            items.Add(new DesignerActionPropertyItem("CustomerColumn", I18n.Localizer.GetString("ctlCustomerDataControlActions_CustomerColumn_DisplayName"), "Info", I18n.Localizer.GetString("ctlCustomerDataControlActions_CustomerColumn_Desc")));
            // Key is only meaningful for additional-data controls, so it is hidden otherwise.
            if (Control.bAdditionalData)
                items.Add(new DesignerActionPropertyItem("Key", I18n.Localizer.GetString("ctlCustomerDataControlActions_Key_DisplayName"), "Info", I18n.Localizer.GetString("ctlCustomerDataControlActions_Key_Desc")));
            items.Add(new DesignerActionPropertyItem("DefaultValue", I18n.Localizer.GetString("ctlCustomerDataControlActions_DefaultValue_DisplayName"), "Info", I18n.Localizer.GetString("ctlCustomerDataControlActions_DefaultValue_Desc")));

            return items;
        }
        [TypeConverter(typeof(Converter.CustomerDataConverter))]
        public string CustomerColumn
        {
            get { return Control.CustomerColumn; }
            set
            {
                // The value is set through the PropertyDescriptor rather than by assigning
                // Control.CustomerColumn, so the change follows the same path as an edit made in
                // the property grid.
                GetProperty("CustomerColumn").SetValue(Control, value.ToString());
            }
        }
        public string Key
        {
            get { return Control.Key; }
            set
            {
                GetProperty("Key").SetValue(Control, value);
            }
        }
        public string DefaultValue
        {
            get { return Control.DefaultValue; }
            set
            {
                GetProperty("DefaultValue").SetValue(Control, value);
            }
        }
        /// <summary>
        /// Resolves a property of the control by its exact name through TypeDescriptor, so type
        /// converters and designer-filtered properties are taken into account.
        /// </summary>
        private PropertyDescriptor GetProperty(string propName)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(Control)[propName];
            if (descriptor != null)
            {
                return descriptor;
            }
            // Thrown when the control exposes no property with that name; the resource key is
            // passed as the message text and propName as the parameter name.
            throw new ArgumentException("ctlCustomerDataControlActions_ArgException", propName);
        }
    }
}

using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Designer that gives the DatePicker its task menu in the page editor.
    /// </summary>
    public class DatePickerDesigner : CompositeControlDesigner
    {
        DesignerActionListCollection _ActionLists = null;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built once on first request and reused, so the action list is
                // created only once per designer.
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    DatePicker CtlControndor = (DatePicker)Component;
                    _ActionLists.Add(new DatePickerActions(CtlControndor));
                }
                return _ActionLists;
            }
        }
    }

    public class DatePickerActions : DesignerActionList
    {
        DatePicker ctlDatePicker = null;

        public DatePickerActions(DatePicker ctlInner) : base(ctlInner)
        {
            ctlDatePicker = ctlInner;
        }

        /// <summary>
        /// The list is always empty, so the task menu for this control shows no items.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection collection = new DesignerActionItemCollection();
            return collection;
        }

        PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.ctlDatePicker)[propertyName];

            // Fails loudly on a mistyped name instead of returning null to the caller.
            if (prop == null)
                throw new ArgumentException("Incorrect property name", propertyName);
            else
                return prop;
        }
    }
}

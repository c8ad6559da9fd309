/*
 * Designer for the customer data text box that allows resizing and preview. It adds the text box's
 * action panel after the base lists, building the collection only on first access.
 */
using JalveTix.VisualEvolutionLibrary.Base;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    [SupportsPreviewControl(true)]
    public class CustomerData_TextBoxDesigner : CustomerDataControlDesigner
    {
        DesignerActionListCollection actionListsField;
        public override bool AllowResize
        {
            get { return true; }
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionListsField == null)
                {
                    actionListsField = new DesignerActionListCollection();
                    actionListsField.AddRange(base.ActionLists);
                    // The cast throws if the component is not a CustomerData_TextBox.
                    actionListsField.Add(new CustomerData_TextBoxActions((CustomerData_TextBox)this.Component));
                }
                return actionListsField;
            }
        }
    }
}

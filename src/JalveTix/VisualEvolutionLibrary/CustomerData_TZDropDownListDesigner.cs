/*
 * Attaches the time zone drop-down's action panel to the shared customer data designer. It builds
 * the action list collection once, base lists first and then the time zone list, whose constructor
 * fills the default CSS classes at that moment.
 */
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.Classes;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web.UI;


namespace JalveTix.VisualEvolutionLibrary
{
    public class CustomerData_TZDropDownListDesigner : CustomerDataControlDesigner
    {
        DesignerActionListCollection actionListsField;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionListsField == null)
                {
                    actionListsField = new DesignerActionListCollection();
                    actionListsField.AddRange(base.ActionLists);

                    actionListsField.Add(new CustomerData_TZDropDownListActions(this));
                }
                return actionListsField;
            }
        }
    }
}

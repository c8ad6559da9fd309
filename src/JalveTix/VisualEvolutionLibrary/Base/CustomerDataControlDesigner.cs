/*
 * Designer for CustomerDataControl that merges the action lists inherited from
 * LabeledControlDesigner with a CustomerDataControlActions list. The combined collection is built
 * on the first request and then cached in actionLists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;
using JalveTix.VisualEvolutionLibrary.Converter;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public class CustomerDataControlDesigner : LabeledControlDesigner
    {
        DesignerActionListCollection actionLists;
        
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    // The inherited lists are added first, so their entries come before the
                    // customer-data entries.
                    actionLists.AddRange(base.ActionLists);

                    // The cast throws InvalidCastException if the designed component is not a
                    // CustomerDataControl.
                    CustomerDataControl ctl = (CustomerDataControl)Component;
                    actionLists.Add(new CustomerDataControlActions(ctl));
                }
                return actionLists;
            }
        }
    }
}

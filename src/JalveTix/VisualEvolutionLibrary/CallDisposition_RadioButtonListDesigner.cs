using System.ComponentModel;
using System.ComponentModel.Design;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Windows.Forms.Design;
using System.Web.UI.Design.WebControls;
using System.Drawing.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    //**********************************************
    /// <summary>
    /// Cas més concret que el de SearchPanelDesigner. En aquest cas,
    /// Un objecte composit pot tenir una part del control en mode disseny.
    /// </summary>
    //**********************************************
    public class CallDisposition_RadioButtonListDesigner : CompositeControlDesigner
    {
        DesignerActionListCollection m_actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built lazily once and cached, so later reads return the same action
                // list bound to the same component.
                if (m_actionLists == null)
                {
                    m_actionLists = new DesignerActionListCollection();
                    // The cast assumes the designer is only attached to
                    // CallDisposition_RadioButtonList, which the Designer attribute on that class
                    // ensures.
                    CallDisposition_RadioButtonList designerControl = (CallDisposition_RadioButtonList)Component;
                    m_actionLists.Add(new CallDisposition_RadioButtonListActions(designerControl));
                }
                return
                    m_actionLists;
            }
        }
    }
}

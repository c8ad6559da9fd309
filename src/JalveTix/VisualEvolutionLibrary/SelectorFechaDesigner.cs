/*
 * Designer for SelectorFecha that offers SelectorFechaActions as its only smart-tag action list.
 */
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    public class SelectorFechaDesigner : CompositeControlDesigner
    {
        private DesignerActionListCollection _actionList;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built on first access and reused after that. The cast throws if the
                // designed component is not a SelectorFecha.
                if (this._actionList == null)
                {
                    _actionList = new DesignerActionListCollection();

                    this._actionList.Add(new SelectorFechaActions((SelectorFecha)this.Component));
                }
                
                return this._actionList;
            }
        }
    }
}

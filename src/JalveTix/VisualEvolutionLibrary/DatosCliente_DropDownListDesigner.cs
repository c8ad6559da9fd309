/*
 * Designer for DatosCliente_DropDownList. It builds its action lists once, with the base
 * designer's lists first and then the Edit Items list, and returns the same collection on every
 * later request.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;
using System.Data.SqlClient;
using JalveTix.VisualEvolutionLibrary.Base;
namespace JalveTix.VisualEvolutionLibrary
{
    public class DatosCliente_DropDownListDesigner : ControlDatosClienteDesigner
    {
        #region Variables Locales
        DesignerActionListCollection _ActionLists = null;
        #endregion

        #region Propiedades
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.AddRange(base.ActionLists);
                    // Passes itself so that the action list can open the item dialog through this
                    // designer.
                    _ActionLists.Add(new DatosCliente_DropDownListActions(this));
                }
                return _ActionLists;
            }
        }
        #endregion
    }
}

/*
 * Design-time support for Documento_OpenButton. The smart-tag panel gets the base button actions
 * plus the Text action from Documento_OpenButtonActions, and each design-time render first
 * registers DownloadHandler with the hosting web application.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;

using JalveTix.VisualEvolutionLibrary.HttpHandler;

using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    // Esta clase personaliza la representación en tiempo de diseño del control Button.
    public class Documento_OpenButtonDesigner : ButtonDesigner
    {
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached; the first access also sets the component's CssClass, so
                // that class is applied when the designer first asks for its action lists.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);

                    Documento_OpenButton Componente = (Documento_OpenButton)this.Component;
                    Componente.CssClass = "evolution_evoClickableImage";

                    _actionLists.Add(new Documento_OpenButtonActions(Componente));
                }
                return _actionLists;
            }
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            //Si me estoy ejecutando en modo diseño levanto el manejador de descargas.
            DownloadHandler.RegisterHttpHandler((IWebApplication)this.GetService(typeof(IWebApplication)));

            // The regions argument is not passed on; the base's parameterless overload produces
            // the HTML.
            return base.GetDesignTimeHtml();
        }
    }
}

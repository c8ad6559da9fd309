/*
 * Smart-tag action list for DatosCliente_DropDownList. It offers one Edit Items task under a Tasks
 * header, and running that task asks the designer that created the list to open its dialog for the
 * field's Items property.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;
using System.Data.SqlClient;
using JalveTix.EvolutionLibrary.Models;

namespace JalveTix.VisualEvolutionLibrary
{
    public class DatosCliente_DropDownListActions : DesignerActionList
    {
        #region VariablesLocales

        DatosCliente_DropDownList ctlDropDownList = null;
        DatosCliente_DropDownListDesigner ctlDropDownListDesigner = null;

        #endregion

        #region Constructor
        /// <summary>
        /// Keeps both the designed field and its designer, because the designer is needed later to
        /// open the dialog.
        /// </summary>
        public DatosCliente_DropDownListActions(DatosCliente_DropDownListDesigner controlDesigner) : base(controlDesigner.Component)
        {
            ctlDropDownList = (DatosCliente_DropDownList)(controlDesigner.Component);
            ctlDropDownListDesigner = controlDesigner;
        }
        #endregion

        #region Métodos Públicos
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection collection = new DesignerActionItemCollection();
            collection.Add(new DesignerActionHeaderItem("Tasks", "Edit Items Title"));
            // "EditItems" must match the public method below, which the designer finds by name.
            // The item shares the header's category, so it appears under Tasks, and the last
            // argument also offers it as a designer verb.
            collection.Add(new DesignerActionMethodItem(this,
                        "EditItems", "Edit Items", "Edit Items Title", "Edit Items Link", true));
            return collection;
        }

        PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.ctlDropDownList)[propertyName];

            if (prop == null)
                throw new ArgumentException("Incorrect property name", propertyName);
            else
                return prop;
        }
        #endregion

        public void EditItems()
        {
            // "Items" names the property to edit and must match the field's Items property.
            ctlDropDownListDesigner.ShowToolWindowDialog(this.ctlDropDownList, "Items");
        }
    }
}

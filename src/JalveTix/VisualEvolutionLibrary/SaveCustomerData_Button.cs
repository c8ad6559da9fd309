/*
 * A web button that, when clicked, runs any handlers attached to BeforeClick, then saves the
 * customer data through DatoClienteComponentHelper, and finally calls the inherited GoTo. All
 * state comes from GoTo_Button; this class only fixes the order of those three steps.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    using JalveTix.EvolutionLibrary;
    using System;
    using System.ComponentModel;
    using System.Web.UI;

    /// <summary>
    /// Implementación del web control SaveCustomerData_Button.
    /// </summary>
    [LocalizedDescription("ctlSaveCustomerData_Button_Desc")]
    [ToolboxData("<{0}:SaveCustomerData_Button runat=server CssClass=\"btn\"></{0}:SaveCustomerData_Button>")]
    [DefaultProperty("Text")]
    [System.ComponentModel.DisplayName("SaveCustomerData (Button)")]
    [Designer(typeof(GoTo_ButtonDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(System.Web.UI.WebControls.Button))]
    [DefaultEvent("BeforeClick")]
    public class SaveCustomerData_Button : GoTo_Button
    {
        /// <summary>
        /// The order is fixed: BeforeClick handlers run first, then the save, then GoTo. The base
        /// OnClick is not called here.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            EventHandler beforeclick = (EventHandler)this.Events[_BeforeClick];
            Traces.Trace(this.ID + ", " + this.GetType().Name + ": OnClick");
            // The Events entry is null when no handler has been attached, so the call is skipped.
            if (beforeclick != null)
            {
                beforeclick(this, e);
            }

            SaveData(this, e);
            GoTo();
        }

        /// <summary>
        /// Método que realiza la gestión del botón
        /// </summary>
        /// <param name="o">Objeto que lanza el evento</param>
        /// <param name="e">Argumentos del evento</param>
        public void SaveData(object o, EventArgs e)
        {
            Traces.Trace(this.ID + ", " + this.GetType().Name + ": SaveData");

            // This method only traces; the saving itself is left to the static helper.
            DatoClienteComponentHelper.GuardaDatosCliente();
        }
    }
}

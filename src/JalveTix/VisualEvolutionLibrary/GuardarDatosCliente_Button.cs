using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Control botón de salvar los datos del cliente y navegar a la página indicada.
    /// </summary>
    [DisplayName("SalvaDatosCliente (Button)")]
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:GuardarDatosCliente_Button runat=server Text = \"Guardar Datos\"></{0}:GuardarDatosCliente_Button>")]
    [DefaultEvent("PreClick")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.Button))]

    [Designer(typeof(IrA_ButtonDesigner))]
    public class GuardarDatosCliente_Button : IrA_Button
    {
        protected override void OnClick(EventArgs e)
        {
            // The trace text says CreateChildControls, although it is logged from OnClick.
            Traces.Trace(this.ID + "." + GetType().Name + " > Método CreateChildControls()");
            // _PreClick is declared on IrA_Button and _BeforeClick on GoTo_Button, so handlers
            // attached through either base class run here.
            EventHandler handler = (EventHandler)Events[_PreClick] + (EventHandler)Events[_BeforeClick];

            // Ocurre el evento.
            if (handler != null)
                handler(this, e);

            // Salva los datos del cliente.
            SaveData(this, e);

            // Navigation comes last so the customer data is saved before the page moves on.
            IrA();
        }

        public void SaveData(object o, EventArgs e)
        {
            Traces.Trace(this.ID + "." + GetType().Name + " > Método SaveData()");
            // Called with no arguments, so the helper has to find the data to save by itself.
            DatoClienteComponentHelper.GuardaDatosCliente();

        }
    }
}

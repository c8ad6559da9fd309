/*
 * A display-only form field that shows one Cliente attribute in an inner Label, built on the field
 * base class. The label's text goes through ToHtml before rendering, and in the page designer the
 * label shows sAutoLabelText instead of a value.
 */
using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using ZALTEVAN.Comun;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.EvolutionLibrary.Models;
namespace JalveTix.VisualEvolutionLibrary
{
    [DefaultProperty("AtributoCliente")]
    [ToolboxData("<{0}:DatosCliente_Label runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_Label>")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.Label))]
    [Designer(typeof(ControlDatosClienteDesigner))]
    [DisplayName("DatosCliente (Label)")]
    public class DatosCliente_Label : ControlDatosCliente
    {

        #region Variables Locales

        /// <summary>
        /// The value appears here; TextValue reads and writes this label's Text.
        /// </summary>
        private System.Web.UI.WebControls.Label ctlLabel = new System.Web.UI.WebControls.Label() { ID="ctlLabel"};
        #endregion

        #region Constructor
        public DatosCliente_Label()
        {

        }
        #endregion

        #region Propiedades
        protected override WebControl wcValue
        {
            get
            {
                return this.ctlLabel;
            }
        }
        /// <summary>
        /// Texto asociado al valor del control.
        /// </summary>
        [Description("Texto asociado al valor del control.")]
        [Browsable(false)]
        public override string TextValue
        {
            get
            {
                return ctlLabel.Text;
            }
            set
            {
                ctlLabel.Text = value;
            }
        }    
        #endregion

        #region Métodos Privados o Protegidos
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            if (DesignMode)
            {
                // In the page designer, the label shows sAutoLabelText passed through ToHtml.
                ctlLabel.Text = this.sAutoLabelText.ToHtml();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Runs at every PreRender, after the base class's own PreRender, on whatever text the
            // label holds at that point, including text set during load and in event handlers.
            this.ctlLabel.Text = ctlLabel.Text.ToHtml();
        }
        #endregion
    }
}

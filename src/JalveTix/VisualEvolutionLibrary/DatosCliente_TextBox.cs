using JalveTix.VisualEvolutionLibrary.Base;
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;

namespace JalveTix.VisualEvolutionLibrary
{
    #region Control

    /// <summary>
    /// Control para editar un campo Texto de los datos del cliente.
    /// </summary>
    [LocalizedDescription("ctlDatosCliente_TextBox_Desc")]
    [DefaultProperty("AtributoCliente")]
    [ToolboxData("<{0}:DatosCliente_TextBox runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_TextBox>")]
    [Designer(typeof(DatosCliente_TextBoxDesigner))]
    [ValidationProperty("TextValue")]
    [System.Drawing.ToolboxBitmap(typeof(System.Web.UI.WebControls.TextBox))] 
    [DisplayName("DatosCliente (TextBox)")]
    public class DatosCliente_TextBox : ControlEditableDatosCliente
    {
        /// <summary>
        /// The ID stays fixed so the posted value maps back to this child between requests.
        /// </summary>
        TextBox TxtBox = new TextBox { ID="Texto" };

        /// <summary>
        /// Devuelve el WebControl
        /// </summary>
        protected override WebControl wcValue
        {
            get { return TxtBox; }
        }
        /// <summary>
        /// Texto asociado al valor del control.
        /// </summary>
        [LocalizedDescription("ctlDatosCliente_TextBox_TextValue_Desc")]
        [Browsable(false)]
        [Localizable(true)]
        public override String TextValue
        {
            get { return TxtBox.Text; }
            set { TxtBox.Text = value; }
        }
        /// <summary>
        /// Longitud máxima del texto.
        /// </summary>
        [Category("Evolution")]
        [DefaultValue(0)]
        [LocalizedDescription("ctlDatosCliente_TextBox_LongitudTextBox_Desc")]
        [Localizable(true)]
        public int LongitudTextBox
        {
            // 0 means "not set"; OnPreRender then replaces it with a derived limit.
            get { return TxtBox.MaxLength; }
            set { TxtBox.MaxLength = value; }
        }
        /// <summary>
        /// Tipo del TextBox.
        /// </summary>
        [Category("Evolution")]
        [DefaultValue(TextBoxMode.SingleLine)]
        [LocalizedDescription("ctlDatosCliente_TextBox_TipoTextBox_Desc")]
        [Localizable(true)]
        public System.Web.UI.WebControls.TextBoxMode TipoTextBox
        {
            get { return TxtBox.TextMode; }
            set { TxtBox.TextMode = value; }
        }

        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        [DefaultValue("")]
        public virtual string ValidationGroup
        {
            get { return TxtBox.ValidationGroup; }
            set { TxtBox.ValidationGroup = value; }
        }

        /// <summary>
        /// Se llama para que el control cree sus hijos.
        /// </summary>
        protected override void CreateChildControls()
        {
            // In design mode the box shows sAutoLabelText so the control shows text on the design
            // surface.
            base.CreateChildControls();
            // Para mostrar el control en el desiñador.
            if (this.DesignMode)
                TxtBox.Text = sAutoLabelText;
            // Si el control es multilínea, iguala la altura indicada con la del TextBox

            if(TipoTextBox == TextBoxMode.MultiLine)
                TxtBox.Height = this.Height;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // IMPORTANTE: Por defecto los TextBox multiline no aceptan máxima longitud.
            if (TxtBox.MaxLength == 0)
            {
                // Si no se ha forzado longitud, se pone a la longitud máxima admitida
                if (this.bDatoAdicional)
                    TxtBox.MaxLength = 250; // Limitamos campos datosadicionales a 250 para no salirno
                else
                    TxtBox.MaxLength = JalveTix.EvolutionLibrary.Models.Cliente.PropertyMaxLen(this.AtributoCliente);
            }
            // A multiline box renders as a textarea, which ignores the maxlength attribute, so the
            // limit is also written to data-maxlength for client script.
            if (TipoTextBox == TextBoxMode.MultiLine)
                TxtBox.Attributes.Add("data-maxlength", TxtBox.MaxLength.ToString());
        }
    }

    #endregion
}

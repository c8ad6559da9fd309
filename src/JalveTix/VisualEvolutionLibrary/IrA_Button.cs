using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Button controls para navegar por rutas.
    /// </summary>
    [
        ToolboxData("<{0}:IrA_Button runat=server Text = \"Ir a\"></{0}:IrA_Button>"),
        DefaultProperty("Text"),
        DefaultEvent("PreClick"),
        DisplayName("IrA (Button)"),
        ToolboxBitmap(typeof(Button)),
        Designer(typeof(IrA_ButtonDesigner)),
    ]
    public class IrA_Button : GoTo_Button
    {
        /// <summary>
        /// Key object under which PreClick handlers are stored in the control's Events list; one
        /// instance per control, so handlers never mix between buttons.
        /// </summary>
        protected readonly Object _PreClick = new object();

        #region Constructors
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public IrA_Button()
        {}
        #endregion

        #region Events

        [
            Category("Action"),
            Description("Button_OnPreClick")
        ]
        public event EventHandler PreClick
        {
            // Handlers go into the shared EventHandlerList instead of a field, so a control with
            // no subscribers keeps no delegate storage.
            add {Events.AddHandler(_PreClick, value);}
            remove {Events.RemoveHandler(_PreClick, value);}
        }
        #endregion

        #region Properties

        /// <summary>
        /// Url de la página destino.
        /// </summary>
        /// <remarks>
        /// Puede ser una url absoluta o relativa. Como url relativa se entiende que hay que eliminar
        /// la referencia al la raiz virtual. Para ello utilizamos la partícula ~/ de manera que
        /// no sea necesario poner el nombre de la root virtual.
        /// </remarks>
        /// <example>
        /// DestinationUrl="ClienteConsulta.aspx"
        /// DestinationUrl="~/EvolutionWeb/ClienteConsulta.aspx"
        /// </example>
        [
            UrlProperty,
            Category("Evolution"),
            Localizable(true),
            DefaultValue(""),
            Description("URL de destino a navegar."),
            Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))
        ]
        public string Destino
        {
            // Destino is only a second name for the inherited Destination, so both always read and
            // write the same value.
            get
            {
                return Destination;
            }
            set
            {
                Destination = value;
            }
        }
        #endregion

		#region Overrides


		/// <summary>
		/// Order matters: PreClick handlers, then the inherited BeforeClick ones, run first so they
		/// can act before navigation, then IrA sends the user away. The base OnClick is not called,
		/// so any Click handlers never run.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			EventHandler clickHandler ;

			// With no subscribers the lookup returns null and navigation goes ahead directly.
			clickHandler = (EventHandler) Events[_PreClick] + (EventHandler) Events[_BeforeClick];
			if (clickHandler != null)
				clickHandler (this, e);

			this.IrA();
		}

        #endregion

		#region Métodos

		/// <summary>
		/// Virtual so a subclass can change where or how the button navigates.
		/// </summary>
		protected virtual void IrA()
		{
			base.GoTo();
		}
		#endregion
	}
}

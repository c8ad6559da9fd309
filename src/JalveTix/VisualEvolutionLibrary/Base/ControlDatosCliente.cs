using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

using JalveTix.EvolutionLibrary.Models;
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    /// <summary>
    /// Control Web para datos de cliente
    /// </summary>
	public abstract class ControlDatosCliente : ControlEtiquetado
	{

		/// <summary>
		/// Indica si apl icacable comprobar dato adicional
		/// </summary>
		private bool m_DatoAdicional;

		/// <summary>
		/// The customer of the current transaction (Gestion.Cliente).
		/// </summary>
		protected static Cliente Cliente { get { return JalveTix.EvolutionLibrary.Gestion.Cliente; } }

		/// <summary>
		/// Obtiene o establece la propiedad <see cref="TextValue"/>.
		/// </summary>
        [LocalizedDescription("ctlControlDatosCliente_TextValue_Desc")]
        [Browsable(false)]
		public abstract string TextValue { get; set; }

        /// <summary>
        /// Obtiene o establece el tipo de datos del cliente que mostrará el control.
        /// </summary>
        [Localizable( true )]
		[TypeConverter(typeof(CustomerAttributeConverter))]
        [LocalizedDescription("ctlControlDatosCliente_AtributoCliente_Desc")]
		[Editor(typeof(CustomerColumnEditor), typeof(UITypeEditor))]
        [Bindable(true)]
        [LocalizedDefault("ctlControlDatosCliente_AtributoCliente_Value")]
		[Category("Evolution")]
        public string AtributoCliente {
			// When no attribute has been stored, the control is treated as an extra keyed value
			// and the localized default name is returned; reading this getter therefore also sets
			// the flag to true.
			get {
				if( ViewState[ "AtributoCliente" ] == null )
				{
					bDatoAdicional = true;
					return Localizer.GetString( "ctlControlDatosCliente_AtributoCliente_Value" );
				}
				return Convert.ToString( ViewState[ "AtributoCliente" ] );
			}
			set {
				// Assigning the localized default name switches the control to extra-value mode,
				// and any other name switches it to a customer property, so the flag always
				// follows the last value set.
				if( value == Localizer.GetString( "ctlControlDatosCliente_AtributoCliente_Value" ))
				{
					bDatoAdicional = true;
				}
				else
				{
					bDatoAdicional = false;
				}

				ViewState[ "AtributoCliente" ] = value;
			}
		}

		/// <summary>
		/// In extra-value mode the automatic label is the key; otherwise it is the customer
		/// attribute name.
		/// </summary>
		protected override string sAutoLabelText
		{
			get
			{
				if( bDatoAdicional )
				{
					return Clave;
				}
				else
				{
					return AtributoCliente;
				}				
			}
		}


		/// <summary>
		/// Obtiene o establece la clave del dato adicional.
		/// </summary>
        [LocalizedDescription("ctlControlDatosCliente_Clave_Desc")]
        [Category("Evolution")]
        [LocalizedDefault("ctlControlDatosCliente_Clave_Value")]
		[Localizable( true )]
        public string Clave {
			get {
				if( ViewState[ "Clave" ] == null )
				{
					return Localizer.GetString( "ctlControlDatosCliente_Clave_Value" );
				}
				return (string)ViewState[ "Clave" ];
			}
			set {
				// Blank and over-long keys are rejected only in the designer; at run time any
				// value is stored as given, including null.
				if( this.DesignMode && value == string.Empty )
				{
					throw new Exception( Settings.Default.WC_MSG_NO_BLANK_VALUE );
				}

				// The key limit is 40 characters, and the same number is passed to the message
				// format.
				if( this.DesignMode && value.Length > 40 )
				{
					throw new Exception( string.Format( Settings.Default.WC_MSG_NO_MAX_LEN_KEY, 40 ) );
				}

				ViewState[ "Clave" ] = value;
			}
		}

		/// <summary>
		/// Obtiene o establece el valor por defecto para el control cuando se vaya a guardar la clave del dato adicional y no tenga ningún valor.
		/// </summary>
		[LocalizedDescription("ctlControlDatosCliente_ValorDefecto_Desc")]
        [DefaultValue("")]
        [Localizable(true)]
        [Category("Evolution")]
        public virtual string ValorDefecto
		{
			get
			{
				if( ViewState[ "ValorDefecto" ] == null )
				{
					return string.Empty;
				}
				return (string)ViewState[ "ValorDefecto" ];
			}
			set
			{
				ViewState[ "ValorDefecto" ] = value;
			}
		}

		/// <summary>
		/// Obtiene o establece la condición de que tipo de control será el dato ( si es un dato del sistema o no ).
		/// </summary>
        [Browsable(false)]
        protected internal bool bDatoAdicional
		{
			get
			{
				if( ViewState[ "AtributoCliente" ] == null )
				{
					return true;
				}
				// After a postback only the attribute comes back from ViewState, so the default name
				// also means extra-value mode.
				return m_DatoAdicional || Convert.ToString( ViewState[ "AtributoCliente" ] ) == Localizer.GetString( "ctlControlDatosCliente_AtributoCliente_Value" );
			}
			set
			{
				m_DatoAdicional = value;
			}
		}


		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// Extra values need no property check; a customer attribute must name a real property
			// of Cliente, or building the control fails with the attribute and the control ID in
			// the message.
			if( bDatoAdicional ) return;

			//no es dato adicional; comprobamos que existe la propiedad
			if( typeof( Cliente ).GetProperty( AtributoCliente ) == null )
			{
				throw new Exception( "Los datos y atributos del cliente establecidos están mal: " + AtributoCliente +
					" en control: " + this.ID + "." );
			}
		}

		/// <summary>
		/// Fills the value control just before rendering, from the extra value with the key, or
		/// from the customer property, falling back to ValorDefecto when the customer, the
		/// collection or the value is null.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender( e );

			KeyValuePair<string, string> kvpValor;

			if( bDatoAdicional )
			{
				if ((Cliente == null) || (Cliente.DatosCliente == null) || (Cliente.DatosCliente[ Clave ] == null))
				{
					kvpValor = CreateKeyValuePairFromKey(ValorDefecto);
				}
				else
				{
					kvpValor = CreateKeyValuePairFromKey(Cliente.DatosCliente[Clave]);
				}
			}
			else
			{
				if ((Cliente == null) || (Cliente[AtributoCliente] == null))
				{
					kvpValor = CreateKeyValuePairFromKey(ValorDefecto);
				}
				else
				{
					kvpValor = GetAtributoCliente(AtributoCliente);
				}
			}

			// A list control is selected by value when the page is first served (on a postback it
			// keeps the posted choice), and a value that is not among its items leaves the current
			// selection as it is. Any other control is treated as a text control and gets the
			// display text from the pair's key.
			if (wcValue is ListControl)
			{
				ListItem itm = ((ListControl)wcValue).Items.FindByValue(kvpValor.Value);
				if (itm != null && !Page.IsPostBack)
				{
					((ListControl)wcValue).SelectedValue = itm.Value;
				}
			}
			else if (wcValue.GetType() == typeof(DropDownList))
			{
				ListItem itm = ((DropDownList)wcValue).Items.FindByValue(kvpValor.Value);
				if (itm != null)
				{
					((DropDownList)wcValue).SelectedValue = itm.Value;
				}
			}
			else
			{
				((ITextControl)wcValue).Text = kvpValor.Key;
			}

		}


        /// <summary>
        /// Allows custom parsing of the property value.
        /// </summary>
        /// <param name="sAtributoCliente"></param>
        /// <returns></returns>
        protected virtual KeyValuePair<string, string> GetAtributoCliente(string sAtributoCliente)
        {
            // The type check dereferences the property value before any null test, so the null
            // branches below are reached only if the value is not null.
            if(Cliente[sAtributoCliente].GetType() == typeof(JalveTix.Types.TZ.TZCustomShift))
            {
                if (Cliente[sAtributoCliente] == null)
                {
                    return CreateKeyValuePairFromKey(Localizer.GetString("DataControl_Undefined"));
                }
                else
                {
                    string ZoneLabel = ((JalveTix.Types.TZ.TZShift)Cliente[sAtributoCliente]).AuxLabelZoneName;
                    if (ZoneLabel == null)
                    {
                        ZoneLabel = "";
                    }
                    // For shift types the pair is (zone label, id as a string): the label is shown
                    // and the id is used to pick the list item. A null label becomes an empty
                    // string.
                    return new KeyValuePair<string, string>(ZoneLabel, ((JalveTix.Types.TZ.TZShift)Cliente[sAtributoCliente]).Id.Value().ToString());
                }
            }
			if( Cliente[ sAtributoCliente ].GetType() == typeof( JalveTix.Types.TZ.TZShift ) )
			{
                if (Cliente[sAtributoCliente] == null)
                {
                    return CreateKeyValuePairFromKey(Localizer.GetString("DataControl_Undefined"));
                }
                string ZoneLabel = ((JalveTix.Types.TZ.TZShift)Cliente[sAtributoCliente]).AuxLabelZoneName;
                if (ZoneLabel == null)
                {
                    ZoneLabel = "";
                }
				return new KeyValuePair<string, string>( ZoneLabel, ( (JalveTix.Types.TZ.TZShift)Cliente[ sAtributoCliente ] ).Id.Value().ToString() );
			}
			else
			{
				// Other property types use their string form for both the display text and the
				// selection value.
				return CreateKeyValuePairFromKey(Convert.ToString(Cliente[sAtributoCliente]));
			}
		}


		/// <summary>
		/// Builds a pair whose display text and selection value are the same string, for example
		/// "abc" gives ("abc", "abc").
		/// </summary>
		protected KeyValuePair<string, string> CreateKeyValuePairFromKey(string key)
		{
			return new KeyValuePair<string, string>(key, key);
		}


	}
}

/*
 * Exposes three settings of the owning ControlDatosCliente as smart-tag properties: the customer
 * attribute, the key and the default value. Reads go straight to the owner. Writes pass through
 * the owner's PropertyDescriptor, so the designer handles them as component changes.
 * GetSortedActionItems builds the panel under a single header, and it adds the key entry only
 * while the owner is in extra-value mode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
	/// <summary>
	/// Action list and custom properties for the base ControlDatoCliente. This list can be used for the controls that derive from this control
	/// </summary>
	public class ControlDatosClienteActions : DesignerActionList
	{

		/// <summary>
		/// Control whose properties this list reads and writes; it is set once by the constructor
		/// and used by every property and by GetSortedActionItems.
		/// </summary>
		protected internal ControlDatosCliente Owner;


		public ControlDatosClienteActions(ControlDatosCliente component)
			: base( component )
		{
			this.Owner = component;
		}


		[TypeConverter(typeof(CustomerAttributeConverter))]
		public string AtributoCliente
		{
			get
			{
				return this.Owner.AtributoCliente;
			}
			set
			{
				// The owner's AtributoCliente setter still stores the value, and it also switches
				// extra-value mode, so the panel's items can change after this write.
				GetProperty("AtributoCliente").SetValue(this.Owner, value.ToString());
			}
		}


		public string Clave
		{
			get
			{
				return this.Owner.Clave;
			}
			set
			{
				GetProperty("Clave").SetValue(this.Owner, value);
			}
		}


		public string ValorDefecto
		{
			get
			{
				return this.Owner.ValorDefecto;
			}
			set
			{
				GetProperty("ValorDefecto").SetValue(this.Owner, value);
			}
		}


		/// <summary>
		/// List available for the DatoClienteControls
		/// </summary>
		/// <returns></returns>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			items.Add(new DesignerActionHeaderItem(Localizer.GetString("ctlControlDatosCliente_SettingHeader_Desc"), "Labels"));

			items.Add(new DesignerActionPropertyItem("AtributoCliente", Localizer.GetString("ctlControlDatosCliente_AtributoCliente_Desc")
				, "Labels", Localizer.GetString("ctlControlDatosCliente_AtributoCliente_Value")));

			// The Key item appears only in extra-value mode, which bDatoAdicional reports when the
			// attribute is unset or equals the localized default name.
			if (Owner.bDatoAdicional)
			{
				//no se selecciono un campo de tipo Cliente, así deducimos que es un campo adicional 
				items.Add(new DesignerActionPropertyItem("Clave", Localizer.GetString("ctlControlDatosCliente_Clave_Desc")
					, "Labels", Localizer.GetString("ctlControlDatosCliente_Clave_Value")));
			}		

			{
				items.Add(new DesignerActionPropertyItem("ValorDefecto", Localizer.GetString("ctlControlDatosCliente_ValorDefecto_Desc")
					, "Labels", Localizer.GetString("ctlControlDatosCliente_ValorDefecto_Value")));
			}

			return items;
		}


		private PropertyDescriptor GetProperty(string propName)
		{
			// Throws ArgumentException when the owner has no property of that name, so a
			// misspelled name fails on the first write instead of being ignored.
			PropertyDescriptor property = TypeDescriptor.GetProperties(Owner)[propName];

			if (property == null)
				throw new ArgumentException("Property cannot be found within object", propName);

			return property;
		}

	}
}

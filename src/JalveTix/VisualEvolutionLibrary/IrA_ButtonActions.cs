/*
 * Supplies the designer smart-tag panel for an IrA_Button, showing its Destino and Text properties
 * under a single header. Getters read the button directly, while setters look up the button's
 * PropertyDescriptor and set the value through it instead of assigning the property.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Drawing.Design;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
	/// IrA_ButtonActions 
	/// </summary>
	public class IrA_ButtonActions : DesignerActionList
	{
		
		private IrA_Button button;

		public IrA_ButtonActions(IrA_Button component) : base(component)
		{
			this.button = component;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			items.Add( new DesignerActionHeaderItem("Appeareance properties", "Appeareance properties") );
			// The first argument must match a public property name on this class, because the
			// panel binds each item to that member of the action list.
			items.Add(new DesignerActionPropertyItem("Destino",	"Destino", "Appeareance properties", "Set old URL"));
			items.Add(new DesignerActionPropertyItem("Text", "Text", "Appeareance properties", "Set Text"));

			return items;
		}

		
		public string Text
		{
			get
			{
				return this.button.Text;
			}
			set
			{
				GetProperty("Text").SetValue(button, value);
			}
		}

		/// <summary>
		/// Repeats the attributes of IrA_Button.Destino so the panel offers the same URL editor.
		/// </summary>
		[Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
		[UrlProperty]
		public string Destino
		{
			get
			{
				return button.Destino;
			}
			set
			{
				GetProperty("Destino").SetValue(button, value);
			}
		}

		#region Private Methods

		private PropertyDescriptor GetProperty(string propertyName)
		{
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(button)[propertyName];
			// An unknown name raises ArgumentException rather than returning null.
			if (descriptor == null)
			{
				throw new ArgumentException("Unknown property", propertyName);
			}
			return descriptor;	
		}

		#endregion
		
	}
}

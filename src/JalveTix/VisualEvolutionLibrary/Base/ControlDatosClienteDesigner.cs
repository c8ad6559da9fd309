using System.ComponentModel.Design;
using System.ComponentModel;
using Microsoft.Win32;
using System.Drawing.Design;

using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
	/// <summary>
	/// Designer associated with ControlDatosCliente that supports the registration of ActionList in the designer, so that the DataCLienteControl can easily be configured
	/// </summary>
	public class ControlDatosClienteDesigner : ControlEtiquetadoDesigner
	{

		/// <summary>
		/// Built once per designer and cached, so the action list's Owner stays the same component.
		/// </summary>
		DesignerActionListCollection m_ActionLists;


		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if( m_ActionLists == null )
				{
					m_ActionLists = new DesignerActionListCollection();

					//First add the base ones
					m_ActionLists.AddRange( base.ActionLists );

					m_ActionLists.Add( new ControlDatosClienteActions( (ControlDatosCliente)this.Component ) );

				}

				return m_ActionLists;
			}
		}

	}//class

}//namespace

/*
 * Adds an IrA_ButtonActions panel for IrA_Button in the designer, after the action lists inherited
 * from ButtonDesigner.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
	/// <summary>
	/// IrA_ButtonDesigner
	/// </summary>
	public  class IrA_ButtonDesigner : ButtonDesigner
	{
		private DesignerActionListCollection _actionLists;


		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Built on first access and cached, so later reads return the same collection.
				if(_actionLists==null)
				{
					_actionLists = new DesignerActionListCollection();
					_actionLists.AddRange(base.ActionLists);
					// The cast throws if the designed component is not an IrA_Button.
					IrA_Button uiObject = (IrA_Button)Component;
					_actionLists.Add(new IrA_ButtonActions(uiObject));
				} 
				return _actionLists;
			}

		}

	}
}

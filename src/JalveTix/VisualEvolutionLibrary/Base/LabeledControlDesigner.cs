/*
 * Designer base for labeled controls that adds the LabeledControl smart-tag actions after the
 * inherited ones. The combined list is built on first access and cached.
 */
using System.Collections.Generic;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.ComponentModel.Design;

namespace JalveTix.VisualEvolutionLibrary.Base {
  public abstract class LabeledControlDesigner : CompositeControlDesigner {
    private DesignerActionListCollection mActionLists;

    public override DesignerActionListCollection ActionLists {
      get {
        if (mActionLists == null) {
          mActionLists = new DesignerActionListCollection();
          mActionLists.AddRange(base.ActionLists);
          // The cast assumes the designed component is a LabeledControl; any other component
          // throws InvalidCastException here.
          LabeledControl control = (LabeledControl)Component;
          mActionLists.Add(new LabeledControlActions(control));
        }
        return mActionLists;
      }
    }
  }
}

/*
 * Supplies smart-tag entries for a LabeledControl at design time: a header, an AutoLabel toggle
 * and, only while AutoLabel is off, a TextLabel field. Getters read the control directly, but
 * setters go through the component's property descriptors so the change reaches the designer like
 * any property-grid edit.
 */
using System;
using System.Text;
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary.Base {
  public class LabeledControlActions : DesignerActionList {
    LabeledControl context;

    public LabeledControlActions(LabeledControl component)
      : base(component) {
      context = component;
    }

    public override DesignerActionItemCollection GetSortedActionItems() {
      DesignerActionItemCollection extraActions = new DesignerActionItemCollection();

      extraActions.Add(new DesignerActionHeaderItem(Localizer.GetString("LabeledControlActions_1"), "Evolution"));
      extraActions.Add(new DesignerActionPropertyItem("AutoLabel", Localizer.GetString("LabeledControlActions_2"), "Evolution", Localizer.GetString("LabeledControlActions_3")));
      // TextLabel is offered only when AutoLabel is false, because otherwise CreateChildControls
      // ignores it.
      if (!context.AutoLabel)
        extraActions.Add(new DesignerActionPropertyItem("TextLabel", Localizer.GetString("LabeledControlActions_4"), "Evolution", Localizer.GetString("LabeledControlActions_5")));

      return extraActions;
    }

    public string TextLabel {
      get {
        return context.TextLabel;
      }
      set {
        // Assigning through the descriptor, rather than to context.TextLabel, raises the component
        // change notifications the designer relies on.
        GetProperty("TextLabel").SetValue(context, value);
      }
    }

    public bool AutoLabel {
      get {
        return context.AutoLabel;
      }
      set {
        GetProperty("AutoLabel").SetValue(context, value);
      }
    }

    private PropertyDescriptor GetProperty(string propertyName) {
      // Looks the property up by name on the component; a missing name throws ArgumentException
      // instead of returning null.
      PropertyDescriptor property = TypeDescriptor.GetProperties(context)[propertyName];
      if (property == null)
        throw new ArgumentException("Matching property not found in component", propertyName);
      return property;
    }
  }
}

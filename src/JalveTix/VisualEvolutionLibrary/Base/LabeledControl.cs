/*
 * An abstract ASP.NET composite control that renders as a div holding an optional label followed
 * by a value control supplied by a subclass. Label text, the auto-label flag and label alignment
 * live in view state with defaults, while the two style properties hand out the child controls'
 * own style objects. Children are built lazily: reading Controls calls EnsureChildControls, which
 * runs CreateChildControls. That means a subclass must have wcValue assigned, with an ID, before
 * Controls is first touched.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using ZALTEVAN.Comun;

namespace JalveTix.VisualEvolutionLibrary.Base {
  /// <summary>Provides a WebControl with label support.</summary>
  public abstract class LabeledControl : CompositeControl {
    protected LabeledControl()
      : base() {
    }

    protected override HtmlTextWriterTag TagKey {
      get { return HtmlTextWriterTag.Div; }
    }

    /// <summary>
    /// Created along with the instance so LabelStyle can return a style before the children are
    /// built. CompositeControl is a naming container, so this fixed ID does not clash between
    /// instances.
    /// </summary>
    protected Label wcLabel = new Label { ID = @"wcLabel" };

    #region Property Annotations
    [Category("Evolution")]
    [LocalizedDescription("ctlLabeledControl_TextLabel_Desc")]
    [Localizable(true)]
    [DefaultValue("")]
    public string TextLabel {
      get {
        // Unset view state yields an empty string. With AutoLabel off and no TextLabel,
        // CreateChildControls therefore adds no label at all.
        if(ViewState[@"TextLabel"] == null)
          return string.Empty;

        return (string)ViewState[@"TextLabel"];
      }
      set {
        ViewState[@"TextLabel"] = value;
      }
    }

    [DefaultValue(true)]
    [LocalizedDescription("ctlLabeledControl_AutoLabel_Desc")]
    [Localizable(true)]
    [Category("Evolution")]
    public bool AutoLabel {
      get {
        // Falls back to true when never assigned, matching the DefaultValue attribute.
        if (ViewState[@"AutoLabel"] == null)
          return true;

        return (bool)ViewState[@"AutoLabel"];
      }
      set {
        ViewState[@"AutoLabel"] = value;
      }
    }

    [Category("Appearance")]
    [Localizable(true)]
    [LocalizedDescription("ctlLabeledControl_LabelHorizontalAlign_Desc")]
    [DefaultValue(HorizontalAlign.Left)]
    public HorizontalAlign LabelHorizontalAlign {
      get {
        if (ViewState[@"LabelHorizontalAlign"] == null)
          return HorizontalAlign.Left;

        return (HorizontalAlign)ViewState[@"LabelHorizontalAlign"];
      }
      set {
        ViewState[@"LabelHorizontalAlign"] = value;
      }
    }

    [Category("Styles")]
    [PersistenceMode(PersistenceMode.Attribute)]
    [DefaultValue((string)null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [LocalizedDescription("ctlLabeledControl_LabelStyle_Desc")]
    [NotifyParentProperty(true)]
    public Style LabelStyle {
      get {
        // Returns the label's live style object, so edits made through this property reach the
        // rendered label directly.
        return wcLabel.ControlStyle;
      }
    }

    [NotifyParentProperty(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PersistenceMode(PersistenceMode.Attribute)]
    [DefaultValue((string)null)]
    [LocalizedDescription("ctlLabeledControl_ValueStyle_Desc")]
    [Category("Styles")]
    public Style ValueStyle {
      get {
        return wcValue.ControlStyle;
      }
    }
    #endregion

    protected override void CreateChildControls() {
      base.CreateChildControls();

      // With AutoLabel on, the subclass text gets a colon appended ("Name" becomes "Name:");
      // otherwise TextLabel is used as is. Both are HTML-encoded.
      if (AutoLabel)
        wcLabel.Text = (sAutoLabelText + @":").HtmlEncode();
      else
        wcLabel.Text = TextLabel.HtmlEncode();

      // Drops any inline text-align from the label.
      wcLabel.Style.Remove(HtmlTextWriterStyle.TextAlign);
      wcValue.CssClass = @"LabeledControlValue";

      // Sets the label's for target to the value control, which relies on wcValue having a
      // non-null ID.
      wcLabel.AssociatedControlID = wcValue.ID;

      // The label is skipped only when its text is empty, which can happen only with AutoLabel off
      // because the colon is always present otherwise.
      if (wcLabel.Text != string.Empty)
        Controls.Add(wcLabel);

      Controls.Add(wcValue);
    }

    public override ControlCollection Controls {
      get {
        EnsureChildControls();
        return base.Controls;
      }
    }

    /// <summary>
    /// Text used for the automatic label, before the colon is added.
    /// </summary>
    protected abstract string sAutoLabelText { get; }

    protected abstract WebControl wcValue { get; set; }
  }
}

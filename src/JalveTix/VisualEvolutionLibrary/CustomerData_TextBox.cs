using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
  /// <summary>
  /// Text box that edits a customer column or a customer extra-data key.
  /// </summary>
  [Designer(typeof(CustomerData_TextBoxDesigner))]
  [DefaultProperty("CustomerColumn")]
  [ToolboxData("<{0}:CustomerData_TextBox runat=server LabelStyle-Font-Bold=\"True\"></{0}:CustomerData_TextBox>")]
  [ToolboxBitmap(typeof(TextBox))]
  [DisplayName("CustomerData (TextBox)")]
  [ValidationProperty("TextValue")]
  [LocalizedDescription("ctlCustomerData_TextBox_Desc")]
  public class CustomerData_TextBox : EditableCustomerDataControl
  {
    /// <summary>
    /// The ID stays fixed so the posted value maps back to this child between requests.
    /// </summary>
    TextBox ctlInner = new TextBox { ID = "ctlInner" };

    /// <summary>
    /// Retrieves the control that will be manipulated.
    /// </summary>
    protected override WebControl wcValue
    {
      get
      {
        return ctlInner;
      }
      set { }
    }

    /// <summary>
    /// Gets or sets the text of the control.
    /// </summary>
    [LocalizedDescription("ctlCustomerData_TextBox_TextValue_Desc")]
    [Browsable(false)]
    [Localizable(true)]
    public override string TextValue
    {
      get { return ctlInner.Text; }
      set { ctlInner.Text = value; }
    }

    /// <summary>
    /// Maximum length of the text; 0 takes the customer field's length.
    /// </summary>
    [Category("Evolution")]
    [DefaultValue(0)]
    [LocalizedDescription("ctlDatosCliente_TextBox_LongitudTextBox_Desc")]
    [Localizable(true)]
    public int MaxLength
    {
      get { return ctlInner.MaxLength; }
      set { ctlInner.MaxLength = value; }
    }

    /// <summary>
    /// Single-line, multi-line or password box.
    /// </summary>
    [Category("Evolution")]
    [DefaultValue(TextBoxMode.SingleLine)]
    [LocalizedDescription("ctlCustomerData_TextBox_TextBoxType_Desc")]
    [Localizable(true)]
    public TextBoxMode TextBoxType
    {
      get { return ctlInner.TextMode; }
      set { ctlInner.TextMode = value; }
    }

    /// <summary>
    /// Gets or sets the validation group of the text box and of its validator.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue("")]
    [Description("PostBackControl_ValidationGroup")]
    public virtual string ValidationGroup
    {
      get { return ctlInner.ValidationGroup; }
      set { ctlInner.ValidationGroup = value; }
    }

    /// <summary>
    /// In design mode the box shows the caption; a multi-line box takes the control's height.
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      if (this.DesignMode)
        ctlInner.Text = sAutoLabelText;

      if (TextBoxType == TextBoxMode.MultiLine)
        ctlInner.Height = this.Height;
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // Without a length of its own the box takes 250 for extra data and the column's length
      // otherwise.
      if (ctlInner.MaxLength == 0)
      {
        if (this.bAdditionalData)
          ctlInner.MaxLength = 250;
        else
          ctlInner.MaxLength = JalveTix.EvolutionLibrary.Models.Cliente.PropertyMaxLen(GetAtributoCliente(CustomerColumn));
      }
      // A multi-line box renders as a textarea, which ignores maxlength, so the limit is also
      // written to data-maxlength for client script.
      if (TextBoxType == TextBoxMode.MultiLine)
        ctlInner.Attributes.Add("data-maxlength", ctlInner.MaxLength.ToString());
    }
  }
}

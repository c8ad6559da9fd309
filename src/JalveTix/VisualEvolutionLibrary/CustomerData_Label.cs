using System;

using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using ZALTEVAN.Comun;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.ToolService;

namespace JalveTix.VisualEvolutionLibrary
{
  [Designer(typeof(CustomerDataControlDesigner))]
  [DefaultProperty("CustomerColumn")]
  [ToolboxData("<{0}:CustomerData_Label runat=server LabelStyle-Font-Bold=\"True\"></{0}:CustomerData_Label>")]
  [ToolboxBitmap(typeof(Label))]
  [DisplayName("CustomerData (Label)")]
  [LocalizedDescription("ctlCustomerData_Label_Desc")]
  public class CustomerData_Label : CustomerDataControl
  {
    /// <summary>
    /// Entidad principal de la clase.
    /// </summary>
    Label ctlInner = new Label { ID = "ctlInner" };

    /// <summary>
    /// Enables to use the object in the designer.
    /// </summary>
    public CustomerData_Label() { }

    /// <summary>
    /// Gets the HTML tag to use as a container.
    /// </summary>
    protected override HtmlTextWriterTag TagKey
    {
      get
      {
        return HtmlTextWriterTag.Div;
      }
    }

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
    /// Sets and Get the text of the control
    /// </summary>
    [LocalizedDescription("ctlCustomerData_Label_TextValue_Desc")]
    [Browsable(false)]
    public override string TextValue
    {
      get
      {
        return ctlInner.Text;
      }
      set
      {
        ctlInner.Text = value;
      }
    }

    /// <summary>
    /// Creates the control that will be shown as a design mode.
    /// </summary>
    protected override void CreateChildControls()
    {
      // The base builds the child controls first, so the design-time text is set after them and is
      // not replaced.
      base.CreateChildControls();

      // Set the design time text for the label
      if (DesignMode)
        ctlInner.Text = sAutoLabelText.ToHtml();
    }

    /// <summary>
    /// Adds HTML markup to the output rendered.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      // Render the label text with HTML markup.
      ctlInner.Text = ctlInner.Text.ToHtml();
    }
  }
}

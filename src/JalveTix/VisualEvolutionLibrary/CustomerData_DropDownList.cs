using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

using ZALTEVAN.Comun;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary
{
  /// <summary>
  /// ParseChildren makes inner markup fill Items, which matches the InnerDefaultProperty
  /// persistence on that property.
  /// </summary>
  [ToolboxData("<{0}:CustomerData_DropDownList runat=server LabelStyle-Font-Bold=\"True\"></{0}:CustomerData_DropDownList>")]
  [Designer(typeof(CustomerData_DropDownListDesigner))]
  [DefaultProperty("CustomerColumn")]
  [ToolboxBitmap(typeof(DropDownList))]
  [DisplayName("CustomerData (DropDownList)")]
  [ValidationProperty("TextValue")]
  [ParseChildren(true, "Items")]
  [LocalizedDescription("ctlDropDownListToShowCustomerData")]
  public class CustomerData_DropDownList : EditableCustomerDataControl, IStateManager
  {
    #region Fields

    /// <summary>
    /// Entidad principal de la clase.
    /// </summary>
    DropDownList ctlInner = new DropDownList { ID = "ctlInner" };

    /// <summary>
    /// This flag is set only by the explicit IStateManager.TrackViewState, not by the protected
    /// override.
    /// </summary>
    bool _IsTrackingViewState;

    #endregion

    /// <summary>
    /// Enables to use the object in the designer.
    /// </summary>
    public CustomerData_DropDownList() { }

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
    /// Retrieves the text of the control.
    /// </summary>
    [LocalizedDescription("ctlControlValueAsociatedText")]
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
    /// Gets a collection of items in the DropDownList control.
    /// </summary>
    [LocalizedDescription("ctlDropDownListElementsCollection")]
    [Editor("System.Web.UI.Design.WebControls.ListItemsCollectionEditor,System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(null)]
    [Category("Evolution")]
    [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
    [MergableProperty(false)]
    public ListItemCollection Items
    {
      get
      {
        return ctlInner.Items;
      }
    }

    /// <summary>
    /// Gets the selected item in the drop down list.
    /// </summary>
    [Browsable(false)]
    public ListItem SelectedItem
    {
      get
      {
        return ctlInner.SelectedItem;
      }
    }

    /// <summary>
    /// Gets the selected index.
    /// </summary>
    [Browsable(false)]
    public int SelectedIndex
    {
      get
      {
        return ctlInner.SelectedIndex;
      }
    }

    /// <summary>
    /// Gets the selected value by the user.
    /// </summary>
    [Browsable(false)]
    public string SelectedValue
    {
      get
      {
        return ctlInner.SelectedValue;
      }
    }

    /// <summary>
    /// Gets or set the default value for the control
    /// </summary>
    public override String DefaultValue
    {
      get
      {
        return ctlInner.SelectedValue;
      }
      set
      {
        // Setting SelectedValue to a value that is not among the Items throws
        // ArgumentOutOfRangeException when the list is bound, so Items must be filled before this
        // value is applied.
        ctlInner.SelectedValue = value;
      }
    }

    /// <summary>
    /// Gets or sets the validation group that the Button control causes validation 
    /// when it posts back to the server.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue("")]
    [Description("PostBackControl_ValidationGroup")]
    public virtual string ValidationGroup
    {
      get
      {
        return ctlInner.ValidationGroup;
      }
      set
      {
        ctlInner.ValidationGroup = value;
      }
    }

    /// <summary>
    /// Creates the control, showing the key at design time.
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      // At design time the key is shown as the control's text, so an empty list is still visible
      // on the surface.
      if (DesignMode)
        ctlInner.Text = Key;
    }

    /// <summary>
    /// Loads control's state from previous page view into view.
    /// </summary>
    /// <param name="savedState">
    /// Objeto with the previous page state.
    /// </param>
    protected override void LoadViewState(object savedState)
    {
      if (savedState != null)
      {
        // The state is a two-slot array written by SaveViewState: the base state first, then the
        // Items state. Either slot may be null.
        object[] valueList = (object[])savedState;
        if (valueList[0] != null)
          base.LoadViewState(valueList[0]);
        if (valueList[1] != null && Items != null)
          ((IStateManager)Items).LoadViewState(valueList[1]);
      }
    }

    /// <summary>
    /// Loads control's state from previous page view into view.
    /// </summary>
    /// <param name="savedState">
    /// Objeto with the previous page state.
    /// </param>
    void IStateManager.LoadViewState(object savedState)
    {
      if (savedState != null)
      {
        object[] valueList = (object[])savedState;
        if (valueList[0] != null)
          base.LoadViewState(valueList[0]);
        if (valueList[1] != null && Items != null)
          ((IStateManager)Items).LoadViewState(valueList[1]);
      }
    }

    /// <summary>
    /// Tracks the control's state and save it into the view.
    /// </summary>
    protected override void TrackViewState()
    {
      base.TrackViewState();
      if (Items != null)
        ((IStateManager)Items).TrackViewState();
    }

    /// <summary>
    /// Saves the control state into the view.
    /// </summary>
    protected override object SaveViewState()
    {
      object[] valueList = new object[2];
      // The slot order must match LoadViewState, which reads index 0 as base state and index 1 as
      // Items state.
      valueList[0] = base.SaveViewState();
      valueList[1] = Items != null ? ((IStateManager)Items).SaveViewState() : null;
      return valueList;
    }

    /// <summary>
    /// Saves the control state into the view.
    /// </summary>
    object IStateManager.SaveViewState()
    {
      object[] valueList = new object[2];
      valueList[0] = base.SaveViewState();
      valueList[1] = Items != null ? ((IStateManager)Items).SaveViewState() : null;
      return valueList;
    }

    /// <summary>
    /// Tracks the control's state and save it into the view.
    /// </summary>
    void IStateManager.TrackViewState()
    {
      // The tracking flag is set before the base and Items start tracking, so IsTrackingViewState
      // reports true from this call on.
      _IsTrackingViewState = true;
      base.TrackViewState();
      if (Items != null)
        ((IStateManager)Items).TrackViewState();
    }

    /// <summary>
    /// Returns whether this control is tracking its view state changes.
    /// </summary>
    bool IStateManager.IsTrackingViewState
    {
      get
      {
        return _IsTrackingViewState;
      }
    }
  }

  /// <summary>
  /// Adds commands to the context menu of the control.
  /// </summary>
  public class CustomerData_DropDownListActions : DesignerActionList
  {
    #region Fields

    /// <summary>
    /// The control that will be manipulated using the context menu.
    /// </summary>
    CustomerData_DropDownList dropDownList;

    /// <summary>
    /// The collection of the control that will be manipulated using the context menu.
    /// </summary>
    CustomerData_DropDownListDesigner _controlDesigner;

    #endregion

    #region Constructors

    /// <summary>
    /// Main constructor.
    /// </summary>
    /// <param name="controlDesigner">
    /// Designer object that will be passed in for populate the designer object.
    /// </param>
    public CustomerData_DropDownListActions(CustomerData_DropDownListDesigner controlDesigner)
      : base(controlDesigner.Component)
    {
      this.dropDownList = (CustomerData_DropDownList)controlDesigner.Component;
      // Creating the action list gives the control this CSS class when the author set none.
      if (string.IsNullOrEmpty(this.dropDownList.CssClass)) this.dropDownList.CssClass = "ddlCustomerData_DropDownList";
      this._controlDesigner = controlDesigner;
    }

    #endregion

    /// <summary>
    /// Gets the actions on the menu.
    /// </summary>
    /// <returns>
    /// Collection of actions to show.
    /// </returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      // Define static section header entries.
      items.Add(new DesignerActionHeaderItem(Localizer.GetString(Localizer.ctlDropDownListActions), Localizer.GetString(Localizer.ctlDropDownList_Element_Category)));

      // Add static text entries.
      items.Add(new DesignerActionMethodItem(this, "EditItems", Localizer.GetString(Localizer.WC_DDLEditItems), Localizer.GetString(Localizer.ctlDropDownList_Element_Category), Localizer.GetString(Localizer.ctlDropDownList_CollEdit_Description), true));

      return items;
    }

    /// <summary>
    /// Internal function to get the specific property off of the designer.
    /// </summary>
    /// <param name="specificProp">
    /// Name of the property to search in the control.
    /// </param>
    /// <returns>
    /// Specific property.
    /// </returns>
    private PropertyDescriptor GetProperty(string specificProp)
    {
      PropertyDescriptor prop = TypeDescriptor.GetProperties(dropDownList)[specificProp];
      if (prop != null)
        return prop;
      else
        throw new ArgumentException(Properties.Settings.Default.WC_MSG_PROP_NOT_FOUND, specificProp);
    }

    /// <summary>
    /// Handler for ddlblitems action.
    /// </summary>
    public void EditItems()
    {
      // Call the internal DesignerActionMethod defined in the CustomerData_DropDownListDesigner.
      _controlDesigner.InvokeTransactedChange(dropDownList, "DesignerActionMethod");
    }
  }

  /// <summary>
  /// Allows to customize the design of the control.
  /// </summary>
  public class CustomerData_DropDownListDesigner : CustomerDataControlDesigner
  {
    /// <summary>
    /// A collection of custom actions that appear in the design-time context menu.
    /// </summary>
    DesignerActionListCollection actionLists;

    /// <summary>
    /// Configure the code editor by adding custom menu items.
    /// </summary>
    public override DesignerActionListCollection ActionLists
    {
      get
      {
        if (actionLists == null)
        {
          actionLists = new DesignerActionListCollection();
          actionLists.AddRange(base.ActionLists);
          // The action list receives this designer so EditItems can call InvokeTransactedChange on
          // it.
          actionLists.Add(new CustomerData_DropDownListActions(this));
        }
        return actionLists;
      }
    }

    /// <summary>
    /// Opens the editor of the list's Items; EditItems runs it inside a designer transaction.
    /// </summary>
    private bool DesignerActionMethod(object context)
    {
      DesignerHelper.EditValue(this, Component, "Items");
      return true;
    }
  }
}

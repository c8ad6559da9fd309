using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using ZALTEVAN.Comun;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.ToolService;
using System.Threading;
using JalveTix.VisualEvolutionLibrary.Tools;
using System.Globalization;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
  [Designer(typeof(CustomerData_DatePickerDesigner))]
  [DefaultProperty("Key")]
  [ToolboxData("<{0}:CustomerData_DatePicker runat=server></{0}:CustomerData_DatePicker>")]
  [ToolboxBitmap(typeof(System.Web.UI.WebControls.Calendar))]
  [DisplayName("CustomerData (DatePicker)")]
  [ValidationProperty("TextValue")]
  [LocalizedDescription("ctlCustomerData_DatePicker_Desc")]
  public class CustomerData_DatePicker : EditableCustomerDataControl
  {
    DatePicker ctlInner = new DatePicker { ID = "ctlInner" };

    /// <summary>
    /// Enables to use the object in the designer.
    /// </summary>
    public CustomerData_DatePicker() { }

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
    /// Retrieves the text of the control
    /// </summary>
    [LocalizedDescription("ctlCustomerData_DatePicker_TextValue_Desc")]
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
    /// Gets or set the Css Class of the image used as a button to show the calendar
    /// </summary>
    [DefaultValue("datePickerImage")]
    [Browsable(false)]
    public string ImageCssClass
    {
      get
      {
        if (String.IsNullOrEmpty(ctlInner.ImageCssClass))
          return "datePickerImage";
        else
          return ctlInner.ImageCssClass;
      }
      set
      {
        ctlInner.ImageCssClass = value;
      }
    }

    /// <summary>
    /// Gets or set the Css Class of the text box.
    /// </summary>
    [DefaultValue("datePickerTextBox")]
    [Browsable(false)]
    public string TextBoxCssClass
    {
      get
      {
        if (String.IsNullOrEmpty(ctlInner.TextBoxCssClass))
          return "datePickerTextBox";
        else
          return ctlInner.TextBoxCssClass;
      }
      set
      {
        ctlInner.TextBoxCssClass = value;
      }
    }

    /// <summary>
    /// Gets or sets the validation group that the Button control causes validation when it posts back to the server.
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
    /// Build the control and adds it to the control collection.
    /// </summary>
    protected override void CreateChildControls()
    {
      base.CreateChildControls();

      Controls.Add(ctlInner);
    }

    /// <summary>
    /// Gets the control customer column to insert in the database tables.
    /// </summary>
    /// <param name="sAtributoCliente">
    /// Customer column.
    /// </param>
    /// <returns>
    /// Value where a custom format can be applied.
    /// </returns>
    protected override KeyValuePair<string, string> GetCustomerColumn(string sAtributoCliente)
    {
      // The thread culture is switched to the picker's regional code before formatting, so the
      // date pattern below is applied with that culture's separators and names. The change stays
      // on the request thread after this method returns.
      Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(
              ctlInner.RegionalCode);

      // The date is shown in that culture's short date pattern, e.g. "14/03/1980" under es-ES.
      return CreateKeyValuePairFromKey(string.Format("{0:d}",
        EvolutionLibrary.Gestion.Cliente[sAtributoCliente]));
    }

   /// <summary>
    /// Converts the string to the required type.
    /// </summary>
    /// <param name="AtributoCliente">
    /// Customer Column.
    /// </param>
    /// <param name="sValue">
    /// Value in string format.
    /// </param>
    /// <returns>
    /// Value in object format.
    /// </returns>
    protected override object ParseAtributoCliente(string AtributoCliente, string sValue)
    {
      // GetProperty returns null for a name that is not a public property of Cliente, and reading
      // PropertyType then throws NullReferenceException.
      Type propType = typeof(EvolutionLibrary.Models.Cliente).GetProperty(AtributoCliente).PropertyType;
      object oValue; 

      if (propType == typeof(Int32) ||
                propType == typeof(Int32?))
      {
        // Convert.ToInt32 returns 0 for a null string but throws FormatException on an empty one.
        oValue = Convert.ToInt32(sValue);
      }
      else if (propType == typeof(Int64) ||
               propType == typeof(Int64?))
      {
        // Int64.Parse throws on null, on empty text and on values outside the Int64 range.
        oValue = Int64.Parse(sValue);
      }
      else if (propType == typeof(DateTime) ||
               propType == typeof(DateTime?))
      {
        // Make sure the value is not empty.
        if (sValue.Length > 0)
        {
          // The provider uses the picker's regional code with user overrides on, so the accepted
          // day, month and year order follows that culture rather than the thread culture.
          IFormatProvider provider = new System.Globalization.CultureInfo(ctlInner.RegionalCode, true);
          oValue = DateTime.Parse(sValue, provider);
        }
        else
        {
          // An empty date maps to null, so only a DateTime? property can take it without failing
          // later.
          oValue = null;
        }
      }
      else
      {
        // Any other property type keeps the raw text unchanged.
        oValue = sValue;
      }

      return oValue;
    }

    /// <summary>
    /// Validates the expression.
    /// </summary>
    /// <param name="t">
    /// Data type.
    /// </param>
    /// <param name="MaxLen">
    /// Max length for the text.
    /// </param>
    protected override void ValidateExpression(Type t, long MaxLen)
    {
      // Make sure the function is exported to the browser.
      Validator.ClientValidationFunction = "fnDatePickerValidator";

      // The separator and pattern come from CurrentUICulture, not from the regional code used for
      // parsing, so both must agree for client and server checks to match.
      string d = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.DateSeparator;
      // The pattern is lower-cased so "MM" and "mm" both read as month. Splitting "dd/MM/yyyy" on
      // "/" gives ["dd","mm","yyyy"]. A pattern with fewer than three parts makes sFormat[2] throw
      // IndexOutOfRangeException.
      string[] sFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern.ToLowerInvariant().Split(d.ToCharArray());
      // Each position defaults to day-month-year order, and the checks below override it by the
      // first letter of each part. For "M/d/yyyy" this gives iMonth=0, iDay=1, iYear=2.
      int iDay = 0;
      int iMonth = 1;
      int iYear = 2;

      if (sFormat[0].Substring(0, 1) == "d")
      {
        iDay = 0;
      }
      if (sFormat[0].Substring(0, 1) == "m")
      {
        iMonth = 0;
      }
      if (sFormat[0].Substring(0, 1) == "y")
      {
        iYear = 0;
      }
      if (sFormat[1].Substring(0, 1) == "d")
      {
        iDay = 1;
      }
      if (sFormat[1].Substring(0, 1) == "m")
      {
        iMonth = 1;
      }
      if (sFormat[1].Substring(0, 1) == "y")
      {
        iYear = 1;
      }
      if (sFormat[2].Substring(0, 1) == "d")
      {
        iDay = 2;
      }
      if (sFormat[2].Substring(0, 1) == "m")
      {
        iMonth = 2;
      }
      if (sFormat[2].Substring(0, 1) == "y")
      {
        iYear = 2;
      }

      // The script takes the separator and the three positions as literals, and the date range of
      // 730 days is split into a window of plus or minus 365 years around the current year. The
      // date checked is the one in the text box of the picker that the validator validates.
      string sScript = @"<script type='text/javascript' language='javascript'>function fnDatePickerValidator(source, arguments) { globalinitvalidationstep(source); var d = '" + 
        d + "', idd = " + iDay.ToString() + ", imm = " + iMonth.ToString() + ", iyy = " + iYear.ToString() +
        @", sCtr = source.controltovalidate + '_txtDate', iDateRange = 730, chkControl;";

      sScript += @"if (document.getElementById(sCtr)) {
            var arrRpl = [""ctl00"", ""ctl00""];
            for (iReplace=0;iReplace<arrRpl.length;iReplace+=2) {
              if (sCtr.indexOf(arrRpl[iReplace]) != -1) {
                if (sCtr.indexOf(arrRpl[iReplace]) != -1)
                  sCtr = sCtr.replace(arrRpl[iReplace], arrRpl[iReplace+1]);
                chkControl = document.getElementById(sCtr);
                break;
              }
            }

            if (chkControl == null)
              chkControl = document.getElementById(sCtr);
          } else {
            chkControl = document.getElementById("""");
          }";

      sScript += @"if (chkControl != null) {
            chkValue = chkControl.value;
        var MensajeError= chkValue+"","";
      var separar= chkValue.split('/');
        if (separar.length > 3) arguments.IsValid=false;
        else
        {
          for(var i=0;i< separar.length;i++)
          {
          if (isNaN(separar[i])) {arguments.IsValid=false; break;}}
          if (arguments.IsValid){
            var dDateTime = new Date();
            var iYearInit= Number(dDateTime.getFullYear())-(iDateRange/2);
            var iYearEnd = Number(dDateTime.getFullYear())+(iDateRange/2);
    var dateString;

        if (separar.length == 2 && idd >2){
        
        if (Number(separar[0])<Number(separar[1])){
      date = separar[1] +""/""+ separar[0];}
    else{
       date =  separar[0] +""/""+ separar[1];
    /*  arguments.IsValid=false;*/
    }

    dateString= date +""/"" + dDateTime.getFullYear();
    var cad=dateString.split('/');
    
    newdate=new Date(Number(cad[2]),Number(cad[0])-1,Number(cad[1]));
    todate = new Date();
    
    if((newdate-todate)<0){
      todate = new Date(todate.getFullYear()+1,todate.getMonth(),todate.getDate(),todate.getHours(),todate.getMinutes(),todate.getSeconds());
    }
    
    if(((newdate-todate)/(1000*60*60*24))<15)
      dateString=date +""/"" + Number(dDateTime.getFullYear()+1);
    else {
      dateString=date +""/"" + dDateTime.getFullYear();
    }
   
    chkControl.value=dateString;
    arguments.IsValid=true;

    
      } else {
      if (separar.length == 2) sValue =""/"" + dDateTime.getFullYear();
      else
      {
        var Year=separar[2];
        if (Year.length<4)
        {
          var CurrentYearAll=separar[2];
          var currentYear=CurrentYearAll.substring(1,CurrentYearAll.length)*1;
          var year = this.text;
          if ((year*1)>(currentYear*1))
            year=Number(dDateTime.getFullYear()) - Number(currentYear*1) +year-1;
          else
            year=Number(dDateTime.getFullYear());
        }
        else year=Year;
        if ((year >=iYearInit) && (year<=iYearEnd))
          arguments.IsValid = true;
        else
            {arguments.IsValid=false;
        MensajeError = '';}
      }
     
  }
      } else
            {arguments.IsValid=false;
      MensajeError = '';}
    }
          }
          else arguments.IsValid = true;";
      sScript += @"        open_validcontrol(source,arguments.IsValid,MensajeError);
        }</script>";

      // The fixed key "fnDatePickerValidator" makes the script register once per page, so every
      // date picker on the page shares the positions built by the first control that registers it.
      // The script carries its own script tags.
      System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, GetType(), "fnDatePickerValidator", sScript, false);
      Validator.ToolTip = string.Format(Properties.Settings.Default.WC_MSG_DATE_FORMAT_ERROR);
    }
  }

  /// <summary>
  /// Adds commands to the context menu of the control.
  /// </summary>
  public class CustomerData_DatePickerActions : DesignerActionList
  {
    /// <summary>
    /// The control that will be configured using the context menu.
    /// </summary>
    CustomerData_DatePicker control;

    /// <summary>
    /// Main constructor.
    /// </summary>
    /// <param name="component">
    /// The control that will be configured using the context menu.
    /// </param>
    public CustomerData_DatePickerActions(CustomerData_DatePicker component)
      : base(component)
    {
      // The component is kept so GetProperty can resolve its properties by name.
      control = component;
    }

    /// <summary>
    /// Gets the actions on the menu.
    /// </summary>
    /// <returns>
    /// Collection of actions to show.
    /// </returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // No actions of its own are offered; the menu shows only what the base designer provides.
      return new DesignerActionItemCollection();
    }

    /// <summary>
    /// Returns a specific property from the designer.
    /// </summary>
    /// <param name="specificProp">
    /// Name of the property to search in the control.
    /// </param>
    /// <returns>
    /// Specific property.
    /// </returns>
    private PropertyDescriptor GetProperty(string specificProp)
    {
      // The lookup is case-sensitive by name and throws ArgumentException when the property does
      // not exist.
      PropertyDescriptor prop = TypeDescriptor.GetProperties(control)[specificProp];
      if (prop != null)
        return prop;
      else
        throw new ArgumentException(Properties.Settings.Default.WC_MSG_PROP_NOT_FOUND, specificProp);
    }
  }

  /// <summary>
  /// Allows to customize the design of the control.
  /// </summary>
  public class CustomerData_DatePickerDesigner : CustomerDataControlDesigner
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
        // The list is built once and cached, so base actions are read only on the first call.
        if (actionLists == null)
        {
          actionLists = new DesignerActionListCollection();
          actionLists.AddRange(base.ActionLists);

          // Cast the hosted component to the appropriate type.
          CustomerData_DatePicker control = (CustomerData_DatePicker)this.Component;

          // Create Action Items List by passing the
          // reference of current Designer and it's associated component.
          actionLists.Add(new CustomerData_DatePickerActions(control));
        }
        return actionLists;
      }
    }
  }
}

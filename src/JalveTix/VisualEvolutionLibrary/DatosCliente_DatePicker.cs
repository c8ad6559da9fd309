/*
 * A form field that edits one attribute of Cliente through an inner DatePicker, built on the
 * editable field base class. The base class receives the picker as its value control through
 * wcValue; TextValue, the CSS class properties and ValidationGroup read and write the picker.
 * GetAtributoCliente formats the stored attribute under the picker's culture, and
 * ParseAtributoCliente turns the typed text back into the attribute's own type. ValidateExpression
 * adds a browser check that the text makes a real date in that culture's order of day, month and
 * year. A designer and an empty action list extend the base designer's smart tag.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Designer built on ControlDatosClienteDesigner. Its action lists are made on the first
    /// request and cached after that.
    /// </summary>
    public class DatosCliente_DatePickerDesigner : ControlDatosClienteDesigner
    {
        DesignerActionListCollection _ActionLists = null;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    // The base designer's lists are added first, so their entries come before this
                    // field's own list.
                    _ActionLists.AddRange(base.ActionLists);
                    _ActionLists.Add(new DatosCliente_DatePickerActions((DatosCliente_DatePicker)Component));
                }
                return _ActionLists;
            }
        }
    }

    public class DatosCliente_DatePickerActions : DesignerActionList
    {
        DatosCliente_DatePicker ctlDatePicker = null;

        public DatosCliente_DatePickerActions(DatosCliente_DatePicker component) : base(component)
        {
            ctlDatePicker = component;
        }

        /// <summary>
        /// Returns no items, so the smart tag's entries come only from the base designer's lists.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            return new DesignerActionItemCollection();
        }

        /// <summary>
        /// Finds a property of the field by name, and throws ArgumentException when the field has
        /// no property of that name.
        /// </summary>
        PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.ctlDatePicker)[propertyName];

            if (prop == null)
                throw new ArgumentException("Incorrect property name", propertyName);
            else
                return prop;
        }
    }

    [ToolboxItem(false)]
    [ValidationProperty("TextValue")]
    [DefaultProperty("Clave")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.Calendar))]
    [ToolboxData("<{0}:DatosCliente_DatePicker runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_DatePicker>")]
    [Designer(typeof(DatosCliente_DatePickerDesigner))]
    [DisplayName("DatosCliente (DatePicker)")]
    public class DatosCliente_DatePicker : ControlEditableDatosCliente
    {
        #region Constructor
        public DatosCliente_DatePicker() : base()
        {
            
        }
        #endregion

        #region Variables Locales
        /// <summary>
        /// Its fixed ID forms part of the client ids of the picker's text box and image.
        /// </summary>
        private DatePicker ctlDtp = new DatePicker() { ID = "ctlDtp"};

        #endregion

        #region Propiedades
        protected override WebControl wcValue
        {
            get
            {
                // Handed to the base class as the control that holds the value.
                return this.ctlDtp;
            }
        }

        /// <summary>
        /// Texto asociado al valor del control.
        /// </summary>
        [Description("Texto asociado al valor del control.")]
        [Browsable(false)]
        public override string TextValue
        {
            get
            {
                return ctlDtp.Text;
            }
            set
            {
                ctlDtp.Text = value;
            }
        }


        [DefaultValue("datePickerImage")]
        [Browsable(false)]
        public string ImageCssClass
        {
            get
            {
                // When the picker has no class set, the getter reports "datePickerImage" to match
                // DefaultValue. The setter writes straight to the picker, so this default exists
                // only in what the getter returns and is never stored on the picker.
                if (String.IsNullOrEmpty(ctlDtp.ImageCssClass))
                    return "datePickerImage";
                else
                    return ctlDtp.ImageCssClass;
            }
            set { ctlDtp.ImageCssClass = value; }
        }
        [Browsable(false)]
        [DefaultValue("datePickerTextBox")]
        public string TextBoxCssClass
        {
            get
            {
                // Same fallback as ImageCssClass, with "datePickerTextBox" as the default.
                if (String.IsNullOrEmpty(ctlDtp.TextBoxCssClass))
                    return "datePickerTextBox";
                else
                    return ctlDtp.TextBoxCssClass;
            }
            set { ctlDtp.TextBoxCssClass = value; }
        }

        /// <summary>
        /// PostBackControl_ValidationGroup
        /// </summary>
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        public virtual string ValidationGroup
        {
            get
            {
                return ctlDtp.ValidationGroup;
            }
            set
            {
                ctlDtp.ValidationGroup = value;
            }
        }

        #endregion

        #region Métodos Privados o Protegidos
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        protected override KeyValuePair<string, string> GetAtributoCliente(string sAtributoCliente)
        {
            // The thread's current culture is switched to the picker's culture before formatting,
            // because string.Format with no provider uses it. A date attribute is therefore
            // written in the same culture that the picker and ParseAtributoCliente use to read it.
            // The change stays on the thread after this method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(ctlDtp.RegionalCode);   
            // Cliente is indexed by the attribute name, and the result is placed into the pattern
            // from the WC_FORMAT_APPLICATION_VALUE setting before it becomes a key/value pair.
            return CreateKeyValuePairFromKey(string.Format(Properties.Settings.Default.WC_FORMAT_APPLICATION_VALUE, EvolutionLibrary.Gestion.Cliente[sAtributoCliente]));                                         
        }

        protected override object ParseAtributoCliente(string AtributoCliente, string sValue)
        {
            // The attribute's type is read from the Cliente model by reflection. A name that is
            // not a public property of Cliente makes GetProperty return null, and reading
            // PropertyType then throws.
            Type TAttr = typeof(EvolutionLibrary.Models.Cliente).GetProperty(AtributoCliente).PropertyType;
            // Types are checked in this order: int, long, then DateTime, each with its nullable
            // form. Empty text becomes null only for dates, because Convert.ToInt32 and
            // Int64.Parse throw FormatException on an empty string. Text for any other type is
            // returned as it is.
            if (TAttr == typeof(int) || TAttr == typeof(int?))
                return Convert.ToInt32(sValue);
            else
                if (TAttr == typeof(Int64) || TAttr == typeof(Int64?))
                    return Int64.Parse(sValue);
            else
             if (TAttr == typeof(DateTime) || TAttr == typeof(DateTime?))
                if (sValue.Length > 0)
                {
                    // Parsed with the picker's culture, so with a day-first pattern the first
                    // number is the day. Text that is not a date in that culture makes
                    // DateTime.Parse throw FormatException.
                    IFormatProvider culture = new System.Globalization.CultureInfo(ctlDtp.RegionalCode, true);
                    return DateTime.Parse(sValue, culture);
                }
                else
                    return null;
            else
                    return sValue;
        }

        protected override void ValidateExpression(Type t, Int64 MaxLen)
        {
            // The name must match the function registered below and the key passed to
            // RegisterClientScriptBlock. The text is read in the order of day, month and year of
            // the picker's short date pattern ("dmy" for es-ES), and a text that makes no such date
            // is not valid.
            Validator.ClientValidationFunction = "validate";
            System.Globalization.DateTimeFormatInfo format = new System.Globalization.CultureInfo(ctlDtp.RegionalCode).DateTimeFormat;
            // Lower-casing makes M and m count alike. The pattern then drops every character that
            // is not d, m or y, and every letter followed by the same letter, leaving one letter
            // per part. "M/d/yyyy" gives "mdy" and "yyyy-MM-dd" gives "ymd".
            string order = System.Text.RegularExpressions.Regex.Replace(format.ShortDatePattern.ToLowerInvariant(), "[^dmy]|(.)(?=\\1)", "");
            // The text is split on the culture's date separator, and each part is picked by its
            // letter's position in the order string; a missing year falls back to the current
            // year. The browser's Date rolls an impossible day into the next month, so day 31 of
            // month 4 comes back as day 1 of month 5. The day and month checks then fail and the
            // field is marked invalid; non-numeric parts give NaN and fail the same way.
            string script = @"function validate(source, arguments)
                            {
                                try {
                                    var value = arguments.Value.split('" + format.DateSeparator + @"'), o = '" + order + @"';
                                     var date = new Date(value[o.indexOf('y')] || new Date().getFullYear(), value[o.indexOf('m')] - 1, value[o.indexOf('d')]);
                                     if (date.getDate() != value[o.indexOf('d')] || date.getMonth() != value[o.indexOf('m')] - 1) throw value;
                                    }
                                 catch(err)
                                    {
                                     arguments.IsValid = false;
                                     }
                            }";

            // Registered under the key "validate" for this type, so several pickers on one page
            // add the script only once, in the date order of the first.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "validate", script, true);

            // string.Format with no arguments still treats braces as format syntax, so doubled
            // braces in the setting come out single.
            Validator.ToolTip = string.Format(Properties.Settings.Default.WC_MSG_DATE_FORMAT_ERROR);
        }
        #endregion
    }
}

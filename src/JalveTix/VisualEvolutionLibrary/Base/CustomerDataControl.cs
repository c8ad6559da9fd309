/*
 * Binds a labeled value control to data about the current customer. It works in one of two modes:
 * a Cliente property chosen by its English name in CustomerColumn, or an entry of DatosCliente
 * looked up by Key. The second mode, additional data, is signalled by a localized marker string in
 * CustomerColumn. CreateChildControls checks that a chosen column maps to a real Cliente property.
 * OnPreRender reads the value from Gestion.Cliente, falls back to DefaultValue, and pushes the
 * result into wcValue as either a list selection or text. Column names are mapped through
 * EnglishTranslationAttribute on the fields of AtributosCliente.
 */
using JalveTix.VisualEvolutionLibrary.Converter;
using JalveTix.VisualEvolutionLibrary.Properties;
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public abstract class CustomerDataControl : LabeledControl
    {
        /// <summary>
        /// Plain field, not stored in ViewState, so it resets on every request. The bAdditionalData
        /// getter therefore also checks the stored column.
        /// </summary>
        private bool additionalDataFlag = false;

        [LocalizedDescription("ctlCustomerDataControl_TextValue_Desc"), Browsable(false)]
        public abstract string TextValue { get; set; }

        [Localizable(true), Category("Evolution"), TypeConverter(typeof(CustomerDataConverter)), Editor(typeof(CustomerColumnEditor), typeof(UITypeEditor)), LocalizedDescription("ctlCustomerDataControl_CustomerColumn_Desc"), LocalizedDefault("ctlCustomerDataControl_CustomerColumn_Value"), Bindable(true)]
        public string CustomerColumn
        {
            get
            {
                // Reading an unset column switches on additional-data mode and returns the marker,
                // so the designer shows the marker as the value.
                if (ViewState["CustomerColumn"] == null)
                {
                    bAdditionalData = true;
                    return Localizer.GetString("ctlCustomerDataControl_Static_CustomerColumn_AddDataField");
                }

                return Convert.ToString(ViewState["CustomerColumn"]);
            }
            set
            {
                // Storing the marker selects additional-data mode, and any other value clears it.
                if (value == Localizer.GetString("ctlCustomerDataControl_Static_CustomerColumn_AddDataField"))
                    bAdditionalData = true;
                else
                    bAdditionalData = false;

                ViewState["CustomerColumn"] = value;
            }
        }

        protected override string sAutoLabelText
        {
            get
            {
                // In additional-data mode the caption is the Key; otherwise it is the column name.
                if (bAdditionalData)
                    return this.Key;

                return this.CustomerColumn;
            }
        }

        [Localizable(true), Category("Evolution"), LocalizedDescription("ctlCustomerDataControl_Key_Desc"), LocalizedDefault("ctlCustomerDataControl_Key_Value")]
        public string Key
        {
            get
            {
                // An unset key yields a localized placeholder rather than null.
                if (ViewState["Key"] == null)
                    return Localizer.GetString("ctlCustomerDataControl_Empty_Key");

                return (string)ViewState["Key"];
            }
            set
            {
                // These checks run only in design mode: an empty key is rejected, and so is one
                // longer than 40 characters, for example one of 41. At runtime any value is
                // stored.
                if (this.DesignMode)
                    if (value == string.Empty)
                        throw new Exception(Settings.Default.WC_MSG_NO_BLANK_VALUE);

                if (this.DesignMode)
                    if (value.Length > 40)
                        throw new Exception(string.Format(Settings.Default.WC_MSG_NO_MAX_LEN_KEY, 40));

                ViewState["Key"] = value;
            }
        }

        [Localizable(true), Category("Evolution"), DefaultValue(""), LocalizedDescription("ctlCustomerDataControl_DefaultValue_Desc")]
        public virtual string DefaultValue
        {
            get
            {
                if (ViewState["DefaultValue"] == null)
                    return string.Empty;

                return (string)ViewState["DefaultValue"];
            }
            set
            {
                ViewState["DefaultValue"] = value;
            }
        }

        [Browsable(false)]
        protected internal bool bAdditionalData
        {
            get
            {
                // With no stored column the control is always in additional-data mode, whatever
                // the flag says.
                if (ViewState["CustomerColumn"] == null)
                    return true;

                // After a postback only the column comes back from ViewState, so the marker name
                // also means additional data.
                return additionalDataFlag || Convert.ToString(ViewState["CustomerColumn"]) == Localizer.GetString("ctlCustomerDataControl_Static_CustomerColumn_AddDataField");
            }
            set
            {
                additionalDataFlag = value;
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            if (!this.bAdditionalData)
            {
                Type classType = typeof(Cliente);
                // Only real columns are checked: the English name is translated to a field name,
                // and Cliente must have a property with that name. Otherwise the exception names
                // the column and this control's ID.
                string sPropertyName = this.GetCustomerColumnByEnglishPropertyName(this.CustomerColumn);

                if (sPropertyName == null || classType.GetProperty(sPropertyName) == null)
                    throw new Exception("La columna de cliente " + CustomerColumn + " configurada en el control " + this.ID + " está mal escrita. Para evitar este error, escoja una columna del desplegable, o compruebe que ha escrito la de ingles (english)");
            }
        }

        /// <summary>
        /// Obtiene el nombre en idioma original de la propiedad Cliente a partir del nombre de la propiedad en inglés.
        /// </summary>
        /// <param name="sColumnName">Nombre de la propiedad de Cliente en idioma inglés</param>
        private string GetCustomerColumnByEnglishPropertyName(string sColumnName)
        {
            // Scans the public fields of AtributosCliente and compares each field's English
            // translation with the given name, ignoring case. It returns the matching field's
            // name, or null when none matches. SingleOrDefault throws if two fields match, or if
            // one field carries two translation attributes.
            return typeof(AtributosCliente).GetMembers()
                .Where(e => e.MemberType == MemberTypes.Field)
                .Select(e =>
                {
                    var translation = e.GetCustomAttributes(typeof(EnglishTranslationAttribute), false)
                        .Cast<EnglishTranslationAttribute>()
                        .SingleOrDefault();

                    if (translation != null)
                        if (translation.EnglishTranslation.ToLowerInvariant() == sColumnName.ToLowerInvariant())
                            return e;

                    return null;
                })
                .Where(e => e != null)
                .Select(e => e.Name)
                .SingleOrDefault();
        }

        protected override void OnPreRender(EventArgs e)
        {
            KeyValuePair<string, string> itemValueAndKey;

            // The base pre-render runs before the value is pushed into the child control.
            base.OnPreRender(e);

            if (bAdditionalData)
            {
                // Any null along the Cliente, DatosCliente and Key chain falls back to
                // DefaultValue.
                if (Gestion.Cliente == null || Gestion.Cliente.DatosCliente == null || Gestion.Cliente.DatosCliente[this.Key] == null)
                {
                    itemValueAndKey = this.CreateKeyValuePairFromKey(this.DefaultValue);
                }
                else
                {
                    itemValueAndKey = this.CreateKeyValuePairFromKey(Gestion.Cliente.DatosCliente[this.Key]);
                }
            }
            else
            {
                if (Gestion.Cliente == null || Gestion.Cliente[this.GetCustomerColumnByEnglishPropertyName(this.CustomerColumn)] == null)
                {
                    // The fallback uses the same string as both the display key and the value.
                    itemValueAndKey = this.CreateKeyValuePairFromKey(this.DefaultValue);
                }
                else
                {
                    itemValueAndKey = this.GetCustomerColumn(this.GetCustomerColumnByEnglishPropertyName(this.CustomerColumn));
                }
            }

            // We check if it is a list or a textbox. A list is selected when the page is first
            // served; on a postback it keeps the posted choice.
            if (this.wcValue is ListControl)
            {
                // The item is found by the pair's Value. It is selected only on the first request,
                // so a posted choice survives postbacks, and when no item matches the selection is
                // left as it is.
                ListItem ctlItemFound = ((ListControl)this.wcValue).Items.FindByValue(itemValueAndKey.Value);
                if (ctlItemFound != null && !this.Page.IsPostBack)
                    ((ListControl)this.wcValue).SelectedValue = ctlItemFound.Value;
            }
            else if (this.wcValue.GetType() == typeof(DropDownList))
            {
                ListItem ctlItemFound = ((DropDownList)this.wcValue).Items.FindByValue(itemValueAndKey.Value);
                if (ctlItemFound != null)
                    ((DropDownList)this.wcValue).SelectedValue = ctlItemFound.Value;
            }
            else
                ((ITextControl)this.wcValue).Text = itemValueAndKey.Key;
        }

        /// <summary>
        /// Obtiene el par clave, valor asociado a la columna del cliente
        /// </summary>
        protected virtual KeyValuePair<string, string> GetCustomerColumn(string sCustomerColumn)
        {
            // For the two shift types, the zone name becomes the display key and the Id becomes
            // the value, so lists match items by Id. The comparison is on the exact type. Any
            // other type falls through to ToString, which is used for both parts, and null becomes
            // the empty string.
            if (Gestion.Cliente[sCustomerColumn].GetType() == typeof(JalveTix.Types.TZ.TZCustomShift))
            {
                if (Gestion.Cliente[sCustomerColumn] == null)
                    return this.CreateKeyValuePairFromKey(Localizer.GetString("ctlCustomerDataControl_Empty_Value"));

                string sValue = ((JalveTix.Types.TZ.TZShift)Gestion.Cliente[sCustomerColumn]).AuxLabelZoneName;
                if (sValue == null)
                    sValue = string.Empty;
               
                return new KeyValuePair<string, string>(sValue, ((JalveTix.Types.TZ.TZShift)Gestion.Cliente[sCustomerColumn]).Id.Value().ToString());
            }
            else if (Gestion.Cliente[sCustomerColumn].GetType() == typeof(JalveTix.Types.TZ.TZShift))
            {
                if (Gestion.Cliente[sCustomerColumn] == null)
                    return this.CreateKeyValuePairFromKey(Localizer.GetString("ctlCustomerDataControl_Empty_Value"));

                string value = ((JalveTix.Types.TZ.TZShift)Gestion.Cliente[sCustomerColumn]).AuxLabelZoneName;
                if (value == null)
                    value = string.Empty;

                return new KeyValuePair<string, string>(value, ((JalveTix.Types.TZ.TZShift)Gestion.Cliente[sCustomerColumn]).Id.Value().ToString());
            }
            else
            {
                return this.CreateKeyValuePairFromKey(Gestion.Cliente[sCustomerColumn]?.ToString() ?? string.Empty);
            }
        }

        /// <summary>
        /// Builds a pair whose display key and value are the same string, for data with no separate
        /// identifier.
        /// </summary>
        protected KeyValuePair<string, string> CreateKeyValuePairFromKey(string key)
        {
            return new KeyValuePair<string, string>(key, key);
        }
    }
}

/*
 * Renders a customer field as a drop-down of time zone shifts inside a div. It fills the list on
 * the first request and preselects a default when the customer has no stored value.
 * CreateChildControls adds a localized placeholder with an empty value, then one item per shift
 * from TZ_Factory, labelled with AuxLabelZoneName and valued with the shift id. The current zone
 * passed to the factory comes from DatosCliente[Key] when bAdditionalData is set, and otherwise
 * from the customer's IdTimeZoneShift. OnPreRender runs later and repeats the same stored-value
 * check to decide whether DefaultValue picks the selection.
 */
using JalveTix.EvolutionLibrary;
using JalveTix.Types;
using JalveTix.Types.TZ;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.Classes;
using JalveTix.VisualEvolutionLibrary.I18n;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    [Designer(typeof(CustomerData_TZDropDownListDesigner)), DisplayName("CustomerData (TZDropDownList)")]
    [LocalizedDescription("ctlDropDownListToShowCustomerTimeZone")]
    [ValidationProperty("TextValue"), DefaultProperty("CustomerColumn")]
    [ToolboxData("<{0}:CustomerData_TZDropDownList runat=server></{0}:CustomerData_TZDropDownList>")]
    [ToolboxBitmap(typeof(DropDownList))]
    public class CustomerData_TZDropDownList : EditableCustomerDataControl
    {
        /// <summary>
        /// The one list instance behind wcValue, TextValue and the Selected* properties.
        /// </summary>
        private DropDownList _wcValue = new DropDownList()
        {
            ID = "ctlConstControlValue"
        };
        /// <summary>
        /// The setter discards assignments, so the base class always works with the list created
        /// above.
        /// </summary>
        protected override WebControl wcValue { get { return this._wcValue; } set { } }


        [LocalizedDescription("ctlControlValueAsociatedText")]
        [Browsable(false)]
        public override string TextValue
        {
            get { return this._wcValue.Text; }
            set { this._wcValue.Text = value; }
        }

        [Browsable(false)]
        public ListItem SelectedItem { get { return this._wcValue.SelectedItem; } }
        [Browsable(false)]
        public int SelectedIndex { get { return this._wcValue.SelectedIndex; } }
        [Browsable(false)]
        public string SelectedValue { get { return this._wcValue.SelectedValue; } }

        /// <summary>
        /// ValidationGroup
        /// </summary>
        [DefaultValue(""), Category("Behavior"), Description("PostBackControl_ValidationGroup")]
        public virtual string ValidationGroup { get { return this._wcValue.ValidationGroup; } set { this._wcValue.ValidationGroup = value; } }

        #region Properties

        [Localizable(true), DefaultValue(""), LocalizedDescription("ctlControlDatosCliente_ZoneNameClass_Desc"), Category("Evolution")]
        public virtual string TimeZonesList
        {
            // Unset view state reads as an empty string rather than null.
            get { return (string)ViewState["TimeZonesList"] ?? string.Empty; }
            set { ViewState["TimeZonesList"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }
        #endregion

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // On the design surface the list text shows Key, and no items are loaded there.
            if (this.DesignMode) this._wcValue.Text = this.Key;
            // Items are added only on the first non-postback request; postbacks add nothing here.
            if (!this.DesignMode && !this.Page.IsPostBack)
            {
                // Placeholder with an empty value; OnPreRender falls back to it when DefaultValue
                // matches no other item.
                this._wcValue.Items.Add(new ListItem(Localizer.GetString("CustomerData_TZDropDownList_DefaultValue"), string.Empty));
                if (string.IsNullOrEmpty(this.TimeZonesList))
                {
                    this.TimeZonesList = "ZONE LIST";
                }
                if (this.TimeZonesList != "")
                {
                    // Stays 0 when the customer or the field is missing, or when the stored text
                    // is not a whole number, since TryParse sets it to 0 on failure.
                    long idZone = 0;
                    if (this.bAdditionalData)
                    {
                        if (Gestion.Cliente != null && Gestion.Cliente.DatosCliente != null && Gestion.Cliente.DatosCliente[this.Key] != null
                            && Gestion.Cliente.DatosCliente[this.Key].ToString() != "")
                            long.TryParse(Gestion.Cliente.DatosCliente[this.Key].ToString(), out idZone);
                    }
                    else
                    {
                        // Only the presence of the mapped column is tested here; the zone itself
                        // is read from IdTimeZoneShift.
                        if (Gestion.Cliente != null && Gestion.Cliente[GetAtributoCliente(this.CustomerColumn)] != null)
                        {
                            idZone = Gestion.Cliente.IdTimeZoneShift.Value;
                        }
                    }

                    // Each shift becomes an item whose value is its id as text, e.g. id 4 gives
                    // value "4", which SelectedValue and TextValue later return.
                    TZ_Factory.GetCustomTZShiftList(this.TimeZonesList, idZone)
                        .ForEach(e =>
                        {
                            this._wcValue.Items.Add(new ListItem(e.AuxLabelZoneName, e.Id.Value().ToString()));
                        });
                }
                else
                {
                    // Same item layout, but over the full shift list.
                    TZ_Factory.GetTzShiftList()
                        .ForEach(e =>
                        {
                            this._wcValue.Items.Add(new ListItem(e.AuxLabelZoneName, e.Id.Value().ToString()));
                        });
                }
            }

        }
        /// <summary>
        /// Runs after the items exist, so the default selection is applied when the page is first served.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Set when no stored value exists, using the same tests per source as
            // CreateChildControls.
            bool bAssignDefaultValue = false;
            if (bAdditionalData)
            {
                if (Gestion.Cliente == null || Gestion.Cliente.DatosCliente == null || Gestion.Cliente.DatosCliente[this.Key] == null || Gestion.Cliente.DatosCliente[this.Key].ToString() == "")
                {
                    bAssignDefaultValue = true;
                }
            }
            else
            {
                if (Gestion.Cliente == null || Gestion.Cliente[GetAtributoCliente(this.CustomerColumn)] == null)
                {
                    bAssignDefaultValue = true;
                }
            }

            // Applies only when the customer has no stored value, and not on a postback, which
            // keeps the posted choice. Otherwise the selection is left as it is.
            if (bAssignDefaultValue && !this.Page.IsPostBack)
            {
                // Lookup order is text, then value, then the empty placeholder: with DefaultValue
                // "4" and no item labelled "4", the item whose value is "4" is chosen; if there is
                // none, the placeholder is chosen.
                ListItem item = ((DropDownList)this.wcValue).Items.FindByText(this.DefaultValue);
                if (item == null) item = ((DropDownList)this.wcValue).Items.FindByValue(this.DefaultValue);
                if (item == null) item = ((DropDownList)this.wcValue).Items.FindByValue(string.Empty);
                if (item != null) ((DropDownList)this.wcValue).SelectedValue = item.Value;
            }
        }

    }
}

/*
 * Shows a drop-down of time-zone shifts for one client field. It fills the list once, on the first
 * request, and picks a default item only when the client has no stored value. CreateChildControls
 * builds the list from the catalog kept in view state, starting with an empty entry whose value is
 * "-1". It reads the client's current zone id either from its additional data under Clave or from
 * IdTimeZoneShift. OnPreRender then selects ValorDefecto, or failing that the empty entry, when
 * the client value is missing. The inner DropDownList backs the text, selection and
 * validation-group properties and reaches the base class through wcValue.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using AspNetHelper;
using JalveTix.EvolutionLibrary;
using System.Drawing;
using System.Text;

namespace JalveTix.VisualEvolutionLibrary
{
    [DefaultProperty(nameof(AtributoCliente)), ToolboxData("<{0}:DatosCliente_TZDropDownList runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_TZDropDownList>")]
    [ToolboxBitmap(typeof(DropDownList))]
    [ValidationProperty("TextValue")]
    [Designer(typeof(DatosCliente_TZDropDownListDesigner))]
    [DisplayName("DatosCliente (TZDropDownList)")]
    public class DatosCliente_TZDropDownList : Base.ControlEditableDatosCliente
    {
        /// <summary>
        /// The one inner list, created with the control. Its fixed ID "wcValue" keeps its posted
        /// value matched to it across requests, and every property and lifecycle step here works on
        /// this instance.
        /// </summary>
        private DropDownList ddlValue = new DropDownList() {  ID = "wcValue" };
        /// <summary>
        /// Obtiene el texto del control.
        /// </summary>
        [Browsable(false), Description("Texto asociado al valor del control.")]
        public override string TextValue
        {
            // Reads and writes the list's Text. For a DropDownList this is the selected item's
            // value, not its caption, and validators read it through the ValidationProperty
            // attribute.
            get
            {
                return ddlValue.Text;
            }

            set
            {
                ddlValue.Text = value;
            }
        }

        [Browsable(false)]
        public ListItem SelectedItem
        {
            get
            {
                // Null when the list has no items, for example in the designer, where no items are
                // added.
                return ddlValue.SelectedItem;
            }
        }

        [Browsable(false)]
        public Int32 SelectedIndex
        {
            get
            {
                return ddlValue.SelectedIndex;
            }
        }

        [Browsable(false)]
        public String SelectedValue
        {
            get
            {
                return ddlValue.SelectedValue;
            }
        }

        [Description("PostBackControl_ValidationGroup")]
        [Category("Behavior")]
        [DefaultValue("")]
        public virtual String ValidationGroup
        {
            // Forwards to the inner list, so the group is held by that list rather than by this
            // control's view state.
            get { return ddlValue.ValidationGroup; }
            set { ddlValue.ValidationGroup = value; }
        }

        [Category("Evolution"), DefaultValue(""), LocalizedDescription("ctlControlDatosCliente_ZoneNameClass_Desc"), Localizable(true)]
        public virtual String CatalogoTimeZones
        {
            get {
                // Kept in view state so the catalog survives postbacks; when no entry has been
                // stored, it reads as an empty string.
                return (String)(ViewState["CatalogoTimeZones"] ?? String.Empty);
            }
            set {
                ViewState["CatalogoTimeZones"] = value;
            }
        }
        #region CreateChildControls

        /// <summary>
        /// Initializes the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // In the designer the list loads no items and only takes the field key Clave as its
            // text.
            if (this.DesignMode)
            {
                ddlValue.Text = Clave;
            }
            else if (!Page.IsPostBack)
            {
                // Items are added only on the first request, because the list restores them from
                // its own view state on postbacks. The first item is the empty entry with value
                // "-1", which OnPreRender falls back to.
                ddlValue.Items.Add(new ListItem(I18n.Localizer.GetString("ctlControlDatosCliente_Vacio"), "-1"));

                // With no catalog set, the standard catalog name is stored, so later requests also
                // see it in view state.
                if (String.IsNullOrEmpty(CatalogoTimeZones))
                {
                    CatalogoTimeZones = "CATALOGO_TIMEZONE_ESTANDAR";
                }

                if (!String.IsNullOrEmpty(CatalogoTimeZones))
                {
                    // Stays 0 when the client has no stored zone or the value does not parse. For
                    // example, "abc" leaves 0 because TryParse fails.
                    Int64 idTZ = 0;
                    // bDatoAdicional chooses where the current value lives: either the client's
                    // additional data under Clave, where "-1" means no choice, or a regular client
                    // attribute.
                    if (bDatoAdicional)
                    {
                        if ((Gestion.Cliente != null) && (Gestion.Cliente.DatosCliente != null) && (Gestion.Cliente.DatosCliente[Clave] != null) && (Gestion.Cliente.DatosCliente[Clave].ToString() != "-1"))
                        {
                            Int64.TryParse(Gestion.Cliente.DatosCliente[Clave].ToString(), out idTZ);
                        }
                    }
                    else if (Gestion.Cliente != null && Gestion.Cliente[AtributoCliente] != null)
                    {
                        // For a regular attribute, the id is read from the client's
                        // IdTimeZoneShift once the attribute named by AtributoCliente is present.
                        idTZ = Gestion.Cliente.IdTimeZoneShift.Value;
                    }

                    // Each shift returned for the catalog and current id becomes an item with the
                    // zone label as caption and the id as text value. For example, id 7 gives
                    // value "7".
                    TZ_Factory.GetCustomTZShiftList(CatalogoTimeZones, idTZ).ForEach(tz =>
                    {
                        ddlValue.Items.Add(new ListItem(tz.AuxLabelZoneName, tz.Id.Value().ToString()));
                    });
                }
                else
                    TZ_Factory.GetTzShiftList().ForEach(tz =>
                    {
                        ddlValue.Items.Add(new ListItem(tz.AuxLabelZoneName, tz.Id.Value().ToString()));
                    });
            }
        }
        #endregion
        #region OnPreRender
        /// <summary>
        /// OnPreRender, Sets correct attributes before rendering the control.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Set to true only when the client has nothing stored for this field, so the default
            // never replaces an existing value.
            Boolean setValorDefecto = false;
            if (bDatoAdicional)
            {
                if ((Gestion.Cliente == null) || (Gestion.Cliente.DatosCliente == null) || (Gestion.Cliente.DatosCliente[Clave] == null) || (Gestion.Cliente.DatosCliente[Clave].ToString() == "-1"))
                {
                    setValorDefecto = true;
                }
            }
            else if ((Gestion.Cliente == null) || (Gestion.Cliente[AtributoCliente] == null))
            {
                setValorDefecto = true;
            }

            // On a postback the list keeps the choice posted with it.
            if (setValorDefecto && !Page.IsPostBack)
            {
                // The default is matched by caption first, then by value, then the "-1" entry. For
                // example, ValorDefecto "5" matches an item captioned "5" before one whose value
                // is "5".
                ListItem liSeleccionado = ((DropDownList)wcValue).Items.FindByText(ValorDefecto);
                if (liSeleccionado == null)
                {
                    liSeleccionado = ((DropDownList)wcValue).Items.FindByValue(ValorDefecto);
                }

                if (liSeleccionado == null)
                {
                    liSeleccionado = ((DropDownList)wcValue).Items.FindByValue("-1");
                }

                // If not even the empty entry is found, the current selection is left as it is.
                if (liSeleccionado != null)
                {
                    ((DropDownList)wcValue).SelectedValue = liSeleccionado.Value;
                }
            }
        }
        #endregion
        /// <summary>
        /// Exposes the inner list to the base class; the casts in OnPreRender rely on it being this
        /// DropDownList.
        /// </summary>
        protected override System.Web.UI.WebControls.WebControl wcValue => this.ddlValue;
    }
}

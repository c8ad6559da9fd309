using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design.WebControls;
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Properties;
using JalveTix.VisualEvolutionLibrary.I18n;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Control que implementa los aspectos presentacionales y los aspectos
    /// relacionados a la programación del botón de gestión de final.
    /// </summary>
    [ToolboxBitmap(typeof(RadioButtonList))]
    [DefaultProperty("Finals")]
    [ToolboxData("<{0}:Final_RadioButtonList runat=server></{0}:Final_RadioButtonList>")]
    [DefaultEvent("PreClick")]
    [LocalizedDescription("ctlFinal_RadioButtonList_Desc")]
    [DisplayName("Final (RadioButtonList)")]
    [Designer(typeof(Final_RadioButtonListDesigner))]

    public class Final_RadioButtonList : CompositeControl
    {
        #region Campos Privados y Constructor.
        /// <summary>
        /// Radiobuttonlist donde aparecen los finales.
        /// </summary>
        private RadioButtonList _RadioButtonFinales = new RadioButtonList();
        /// <summary>
        /// Botón para Guardar los datos y pasar al siguiente.
        /// </summary>
        private Button _ButtonOK = new Button { Text = Localizer.GetString(I18N_Keys.BUTTON_FINALIZAR) };
        /// <summary>
        /// Validador para los campos obligatorios. 
        /// </summary>
        private RequiredFieldValidator _FinalRequiredValidator = new RequiredFieldValidator();
        #endregion
        #region Eventos

        /// <summary>
        /// Private key under which PreClick handlers are stored in the control's Events list; the
        /// finish button's click handler reads it back.
        /// </summary>
        private static readonly object EventPreClick = new object();
        [Browsable(false)]
        public event EventHandler Click
        {
            // Click is hidden from the designer and its accessors discard handlers, so anything
            // attached to Click is never called; PreClick is the event that runs.
            add { }
            remove { }
        }
        /// <summary>
        /// Evento del Click del botón de Finalizar.
        /// </summary>
        [Category("Action")]
        [Description("Se ejecuta de forma previa a finalizar gestión.")]
        public event EventHandler PreClick
        {
            // PreClick handlers are stored under EventPreClick and run before the outcome is
            // recorded, so a handler still sees the current selection.
            add { Events.AddHandler(EventPreClick, value); }
            remove { Events.RemoveHandler(EventPreClick, value); }
        }
        #endregion
        #region Propiedades
        /// <summary>
        /// Valor del final seleccionado.
        /// </summary>
        [Category("Evolution")]
        [DefaultValue("")]
        [Bindable(true)]
        [Localizable(false)]
        public string SelectedValue
        {
            // Reads from the inner list, so it is empty until a radio item is chosen and only
            // reflects the posted choice once the children exist.
            get { return _RadioButtonFinales.SelectedValue; }
        }
        /// <summary>
        /// Valores de los posibles finales.
        /// </summary>
        [Category("Evolution")]
        [LocalizedDescription("ctlFinal_RadioButtonList_Finales_Desc")]
        [DefaultValue("")]
        [Bindable(true)]
        [Localizable(true)]
        public string Finales
        {
            // Null until assigned, because nothing in the code sets a default; it is passed as is
            // to the loader that builds the list.
            get { return (String)ViewState["Finales"]; }
            set { ViewState["Finales"] = value; }
        }
        /// <summary>
        /// Texto del botón de finalizar gestión.
        /// </summary>
        [Category("Evolution")]
        [LocalizedDescription("ctlFinal_Button_Text_Desc")]
        [LocalizedDefault("ctlFinal_Button_Text_Value")]
        [Bindable(true)]
        [Localizable(true)]
        public string TextoBoton
        {
            get {                
                // When nothing is stored, the localized finish text is returned on each read and
                // is not written back to ViewState.
                return (ViewState["TextoBoton"] == null) ? Localizer.GetString(I18N_Keys.BUTTON_FINALIZAR) : (string)ViewState["TextoBoton"];
            }
            set { ViewState["TextoBoton"] = value; }
        }
        /// <summary>
        /// Gets or sets the padding. (-1 = Not Set)
        /// </summary>
        /// <value>The padding.</value>
        [Category("Layout")]
        [LocalizedDescription("ctlGen_CellPadding_Desc")]
        [DefaultValue(-1)]
        [Localizable(true)]
        public virtual int CellPadding
        {
            get
            {
                // Reading ControlStyle would create the style, so when it does not exist yet -1
                // ("not set") is returned without creating it.
                if (_RadioButtonFinales.ControlStyleCreated == false)
                    return -1;
                else
                    return ((TableStyle)_RadioButtonFinales.ControlStyle).CellPadding;
            }
            set
            {
                ((TableStyle)_RadioButtonFinales.ControlStyle).CellPadding = value;
            }
        }
        /// <summary>
        /// Gets or sets the spacing between cells.
        /// </summary>
        /// <value>The spacing between cells.</value>
        [Category("Layout")]
        [LocalizedDescription("ctlGen_CellSpacing_Desc")]
        [DefaultValue(-1)]
        [Localizable(true)]
        public virtual int CellSpacing
        {
            get
            {
                if (_RadioButtonFinales.ControlStyleCreated == false)
                    return -1;
                else
                    return ((TableStyle)_RadioButtonFinales.ControlStyle).CellSpacing;
            }
            set
            {
                ((TableStyle)_RadioButtonFinales.ControlStyle).CellSpacing = value;
            }
        }
        /// <summary>Gets or sets the number of columns to display.</summary>
        /// <returns>The number of columns of the <see cref="T:System.Web.UI.WebControls.RadioButtonList" /> control.</returns>
        [Category("Layout")]
        [LocalizedDescription("ctlGen_RepeatColumns_Desc")]
        [DefaultValue(0)]
        [Localizable(true)]
        public virtual int RepeatColumns
        {
            get
            {
                // Kept in this control's ViewState and copied onto the inner list in
                // CreateChildControls, so changes after the children exist are not applied.
                object o = ViewState["rptCols"];
                if (o == null)
                    return 0;
                else
                    return (int)o;
            }

            set
            {
                // Negative column counts are rejected; 0 lets the inner list choose its own
                // layout.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(JalveTix.VisualEvolutionLibrary.Properties.Resources.INVALIDPROPERTYVALUEEXCEPTION);
                ViewState["rptCols"] = value;
            }
        }
        /// <summary>Gets or sets a value indicating whether to display the items of the list vertically or horizontally.</summary>
        /// <returns>
        /// <see cref="F:System.Web.UI.WebControls.RepeatDirection.Horizontal" /> or <see cref="F:System.Web.UI.WebControls.RepeatDirection.Vertical" />.
        /// </returns>
        [Category("Layout")]
        [LocalizedDescription("ctlGen_RepeatDirection_Desc")]
        [DefaultValue(RepeatDirection.Vertical)]
        [Localizable(true)]
        public virtual RepeatDirection RepeatDirection
        {
            get
            {
                object o = ViewState["rptDirection"];
                if (o != null)
                    return (RepeatDirection)o;
                else
                    return RepeatDirection.Vertical;

            }

            set
            {
                // Only the two defined enum members are accepted, which guards against integer
                // casts outside the enum range.
                if (value < RepeatDirection.Horizontal || value > RepeatDirection.Vertical)
                    throw new ArgumentOutOfRangeException(JalveTix.VisualEvolutionLibrary.Properties.Resources.INVALIDPROPERTYVALUEEXCEPTION);
                ViewState["rptDirection"] = value;                
            }
        }
        /// <summary>Gets or sets the <see cref="P:System.Web.UI.WebControls.RadioButtonList.ValidationGroup" /> that the <see cref="T:System.Web.UI.WebControls.RadioButtonList" /> control causes when it posts back.</summary>
        /// <returns>The name of the <see cref="P:System.Web.UI.WebControls.RadioButtonList.ValidationGroup" /> that the <see cref="T:System.Web.UI.WebControls.RadioButtonList" /> causes when it posts back to the server. The default is <see cref="F:System.String.Empty" />.</returns>
        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        [DefaultValue("")]
        public virtual string ValidationGroup
        {
            get
            {
                // Passes straight through to the inner list rather than using ViewState, so the
                // value lives only as long as that list's own state.
                return _RadioButtonFinales.ValidationGroup;
            }
            set
            {
                _RadioButtonFinales.ValidationGroup = value;
            }
        }
        #endregion 
        /// <summary>
        /// Building the children before any access means code that walks Controls always sees the
        /// list, button and validator.
        /// </summary>
        public override ControlCollection Controls { get {EnsureChildControls();return base.Controls;} }
    #region Métodos de Ciclo de vida de la página.   
    /// <summary>
        /// Crea los controles hijos para representar el contenido del control compuesto.
        /// </summary>
        protected override void CreateChildControls()
        {
        // Also applied on design-time renders, so the designer preview uses the same classes as
        // the page.
        this.CssClass = "GestionarFinal btn-group";

            // Cargamos los valores de los finales.
             List<JalveTix.EvolutionLibrary.Models.Final> _Finales = null;    
            if (DesignMode == false)
            {
                try
                {
                    // Any failure here, including an empty result, falls to the catch below and
                    // shows the no-data label in place of the items.
                    _Finales = JalveTix.EvolutionLibrary.Gestion.Campanya.Finales.In(Finales);
                    if (_Finales.Count > 0)
                    {
                        _Finales.ForEach(e => _RadioButtonFinales.Items.Add(new ListItem(e.Descripcion, e.IdFinal.ToString())));
                    }
                    else
                    {
                        // An empty result is forced into the catch so it gets the same red message
                        // as a load error.
                        throw new Exception();
                    }
                }
                catch (Exception)
                {
                    // Only the message is added here; the list, button and validator are still
                    // added after it, so the list shows with no items.
                    Label lblError = new Label();
                    lblError.Text = JalveTix.VisualEvolutionLibrary.Properties.Settings.Default.WC_NO_DATA;
                    lblError.ForeColor = Color.Red;
                    Controls.Add(lblError);
                }
            }
            else
            {
                // In design mode no data is loaded, and three example items are shown so the
                // layout can be previewed.
                _RadioButtonFinales.Items.Clear();
                _RadioButtonFinales.Items.Add(string.Format("Final 1 {0}", Localizer.GetString(I18N_Keys.CAPTION_EXAMPLE)));
                _RadioButtonFinales.Items.Add(string.Format("Final 2 {0}", Localizer.GetString(I18N_Keys.CAPTION_EXAMPLE)));
                _RadioButtonFinales.Items.Add(string.Format("Final 3 {0}", Localizer.GetString(I18N_Keys.CAPTION_EXAMPLE)));
            }
            // The list gets a fixed ID so the validator below can name it in ControlToValidate.
            _RadioButtonFinales.ID = "RadioButtonFinales";
            // The ValidationGroup getter reads from the list itself, so this assignment writes
            // back the value it already has.
            _RadioButtonFinales.ValidationGroup = ValidationGroup;
            _RadioButtonFinales.RepeatColumns = RepeatColumns;
            _RadioButtonFinales.RepeatDirection = RepeatDirection;
            Controls.Add(_RadioButtonFinales);
            Controls.Add(new HtmlGenericControl("legend"));
            // The trace text names CreateChildControls even though it is written when the click
            // runs.
            _ButtonOK.Click += new EventHandler((o, e) => {
                Traces.Trace(this.ID + "." + this.GetType().Name + " > Método CreateChildControls()");
                EventHandler handler = (EventHandler)Events[EventPreClick];
                if (handler != null)
                    handler(this, e);
                // The outcome is recorded only when an item is selected; an empty selection skips
                // the call without raising an error.
                if (_RadioButtonFinales.SelectedValue != string.Empty)
                {
                    // Item values are built from the Final id, so Convert.ToInt32 turns the
                    // selection back into that id.
                    Gestion.FinalGestion(Convert.ToInt32(_RadioButtonFinales.SelectedValue));
                }
            });
            // The button, list and validator share one validation group, so the button triggers
            // the required-selection check.
            _ButtonOK.ValidationGroup = ValidationGroup;
            _ButtonOK.Text = TextoBoton;
            Controls.Add(_ButtonOK);
            _FinalRequiredValidator.ID = "Final_GestionarFinal_ReqFinRadioButton";
            // This has to come after the list ID is set on the line above, or the validator would
            // point at a missing control.
            _FinalRequiredValidator.ControlToValidate = _RadioButtonFinales.ID;
            _FinalRequiredValidator.EnableClientScript = true;
            _FinalRequiredValidator.ForeColor = Color.Red;
            _FinalRequiredValidator.Text = "*";
            _FinalRequiredValidator.ToolTip = Settings.Default.WC_MSG_NOT_SELECTED_VALUE;
            // The same localized text is used as the tooltip and as the summary message.
            _FinalRequiredValidator.ErrorMessage = _FinalRequiredValidator.ToolTip;
            _FinalRequiredValidator.Style.Add(HtmlTextWriterStyle.Cursor, "help");
            _FinalRequiredValidator.ValidationGroup = ValidationGroup;
            Controls.Add(_FinalRequiredValidator);
            base.CreateChildControls();
        }
        #endregion
    }

    #region Designer
    public class Final_RadioButtonListActions : DesignerActionList
    {
        private Final_RadioButtonList localControl;

        /// <summary>
        /// Wraps the control so the quick-setting panel can edit Finales and TextoBoton.
        /// </summary>
        public Final_RadioButtonListActions(Final_RadioButtonList ctlInner) : base(ctlInner) { this.localControl = ctlInner; }

        /// <summary>
        /// Valores de los finales.
        /// </summary>
        public string Finales
        {
            get { return localControl.Finales; }
            set
            {
                // Writing through a PropertyDescriptor instead of setting the field directly lets
                // the designer see the change and persist it into the markup.
                PropertyDescriptor prop = GetProperty("Finales");
                prop.SetValue(localControl, value);
            }
        }
        /// <summary>
        /// Texto del botón para guardar la gestión.
        /// </summary>
        public string TextoBoton
        {
            get { return localControl.TextoBoton; }
            set
            {
                PropertyDescriptor prop = GetProperty("TextoBoton");
                prop.SetValue(localControl, value);
            }
        }
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection actionItems = new DesignerActionItemCollection();
            //Create header entry
            string header = I18n.Localizer.GetString(I18N_Keys.HEADER_CONTROLCONFIGURATION);
            actionItems.Add(new DesignerActionHeaderItem(header));

            //Add items
            actionItems.Add(new DesignerActionPropertyItem("Finales", I18n.Localizer.GetString(I18N_Keys.CP_FINALES), header, I18n.Localizer.GetString(I18N_Keys.DESC_FINALES)));
            actionItems.Add(new DesignerActionPropertyItem("TextoBoton", I18n.Localizer.GetString(I18N_Keys.CP_TEXTBOTON), header, I18n.Localizer.GetString(I18N_Keys.DESC_TEXTBOTON_FINAL)));
            return actionItems;
        }

        /// <summary>
        /// Throws when the name does not match a property of the control, so a renamed property
        /// shows up when the value is set.
        /// </summary>
        private PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(localControl)[propertyName];
            if (property == null)
                throw new ArgumentException("Matching property not found.", propertyName);
            else
                return property;
        }
    }

    public class Final_RadioButtonListDesigner : CompositeControlDesigner
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached, so the designer gets the same action list on each read.
                if (null == this.actionLists)
                {
                    this.actionLists = new DesignerActionListCollection();                    
                    Final_RadioButtonList ctlInner = (Final_RadioButtonList)this.Component;
                    this.actionLists.Add(new Final_RadioButtonListActions(ctlInner));
                }
                return this.actionLists;
            }
        }
    }
    #endregion

}

#region
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;
using System.Drawing;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.Models;
using System.ComponentModel.Design;
using System.Web.UI.HtmlControls;
using Campanya = JalveTix.EvolutionLibrary.Gestion.Campanya;
#endregion

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Composite web control that lists the campaign's allowed call outcomes as radio buttons, with
    /// an accept button and a required-field validator that share one validation group.
    /// </summary>
    [
    ToolboxData("<{0}:CallDisposition_RadioButtonList runat=server></{0}:CallDisposition_RadioButtonList>"),
    ToolboxBitmap(typeof(RadioButtonList))]
    [
    DefaultProperty("CallDispositionCodes"),
    DisplayName("CallDisposition (RadioButtonList)"),
    LocalizedDescription("ctlCallDisposition_RadioButtonList_Desc"),
    DefaultEvent("BeforeClick"),
    Designer(typeof(CallDisposition_RadioButtonListDesigner))
    ]
    public class CallDisposition_RadioButtonList : CompositeControl
    {
        /// <summary>
        /// Child controls are created once per instance as fields, so CreateChildControls only
        /// configures them and adds them to Controls.
        /// </summary>
        RadioButtonList callDispositionList = new RadioButtonList();
        Button acceptButton = new Button { Text = Localizer.GetString("ctlCallDisposition_Accept_Text") };
        RequiredFieldValidator requiredValidator = new RequiredFieldValidator();

        /// <summary>
        /// Evento que sempre escolta la part del servidor quan succeeix un 'On_Click'.
        /// </summary>
        static readonly object BeforeClickKey = new object();

        /// <summary>
        /// A Click event kept out of the designer: adding or removing a handler does nothing, so
        /// page code must subscribe to BeforeClick instead.
        /// </summary>
        [
        Browsable(false)
        ]
        public event EventHandler Click
        {
            add {}
            remove {}
        }

        [
        Category("Action"),
        LocalizedDescription("ctlCallDisposition_RadioButtonList_BeforeClick")
        ]
        public event EventHandler BeforeClick
        {
            // Handlers are stored in the Events list under BeforeClickKey, which AcceptButton_Click
            // reads back when the accept button is clicked.
            add { this.Events.AddHandler(BeforeClickKey, value); }
            remove { this.Events.RemoveHandler(BeforeClickKey, value); }
        }

        /// <summary>
        /// Escull l'etiqueta HTML que utilitzarà el control.
        /// En aquest cas, a causa de que graficament mostra caixes de text,  s'utilitza un Div.
        /// </summary>
        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; }}

        /// <summary>
        /// Retorna el valor del control callDispositionList.
        ///
        /// Etiquetes:
        /// - Propietat de les anomenades "Simple". Evolution reconeix aquesta propietat i la mostra dins
        /// el editor gràfic de controls.
        /// - Només es pot llegir el valor.
        /// </summary>
        [
        Category("Evolution"),
        DefaultValue(""),
        Localizable(false),
        Bindable(true)
        ]
        public string SelectedValue
        {
            // Read-only. Yields the list's selected value, or an empty string when nothing is
            // selected.
            get { return this.callDispositionList.SelectedValue; }
        }

        /// <summary>
        /// Declaració de les més pròpies "Complex".
        /// </summary>
        #region
        [   // Tag C#
        Category("Evolution"),
        DefaultValue(""),
        Bindable(true),
        LocalizedDescription("ctlCallDisposition_RadioButtonList_Finales_Desc"),
        Localizable(true)
        ]
        public string CallDispositionCodes
        {
            // Held in ViewState so it survives postbacks. It is null until set, and is passed
            // unchanged to Campanya.Finales.In.
            get { return (string)this.ViewState["CallDispositionCodes"]; }
            set { this.ViewState["CallDispositionCodes"] = value; }
        }
        #endregion

        /// <summary>
        /// Text del botó
        /// </summary>
        [
        Localizable(true),
        LocalizedDefault("ctlCallDisposition_Button_Text_Value"),
        Category("Evolution"),
        LocalizedDescription("ctlCallDisposition_Button_Text_Desc"),
        Bindable(true)
        ]
        public string Text
        {
            get
            {
                // With no stored value, the localized accept text is returned, matching the text
                // the button starts with.
                if (ViewState["Text"] == null)
                    return Localizer.GetString("ctlCallDisposition_Accept_Text");

                return (string)ViewState["Text"];
            }
            set { ViewState["Text"] = value; }
        }

        /// <summary>
        /// Declaració de les propietats per aplicar l'estil "Fet amb una taula",
        /// anomenades per tant: "Table auto format"
        /// Aquestes s'han tret de StyleSheetControls.AutoFormat.
        /// </summary>
        #region
        [
        Localizable(true),
        LocalizedDescription("ctlGen_CellPadding_Desc"),
        Category ("Layout"),
        DefaultValue(-1)
        ]
        public virtual int CellPadding
        {
            get
            {
                // Returns -1 without touching ControlStyle, because reading ControlStyle would
                // create the style as a side effect.
                if (callDispositionList.ControlStyleCreated == false)
                    return -1;

                // The cast holds because a RadioButtonList's ControlStyle is a TableStyle. The
                // setter creates the style if it is missing.
                return ((TableStyle)this.callDispositionList.ControlStyle).CellPadding;
            }

            set { ((TableStyle)this.callDispositionList.ControlStyle).CellPadding = value; }
        }

        [
        Localizable(true),
        Category ("Layout"),
        LocalizedDescription("ctlGen_CellSpacing_Desc"),
        DefaultValue(-1)
        ]
        public virtual int CellSpacing
        {
            get
            {
                if (this.callDispositionList.ControlStyleCreated == false)
                    return -1;

                return ((TableStyle)this.callDispositionList.ControlStyle).CellSpacing;
            }

            set { ((TableStyle)this.callDispositionList.ControlStyle).CellSpacing = value; }
        }

        [
        Localizable(true),
        Category ("Layout"),
        LocalizedDescription("ctlGen_RepeatColumns_Desc"),
        DefaultValue(0)
        ]
        public virtual int RepeatColumns
        {
            get
            {
                object o = this.ViewState["RepeatColumns"];
                return o == null ? 0 : (int)o;
            }
            set
            {
                // Zero is allowed and is the default. Only negative values are rejected, and the
                // message argument is a resource key, not text.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ctlCallDisposition_RadioButtonList_Repeat_Set");
                ViewState["RepeatColumns"] = value;
            }
        }

        [
        Localizable(true),
        Category ("Layout"),
        LocalizedDescription("ctlGen_RepeatDirection_Desc"),
        DefaultValue(RepeatDirection.Vertical)
        ]
        public virtual RepeatDirection RepeatDirection
        {
            get
            {
                object o = this.ViewState["RepeatDirection"];
                return o == null ? RepeatDirection.Vertical : (RepeatDirection)o;
            }
            set
            {
                // Only the two defined RepeatDirection values pass; any other integer cast to the
                // enum is rejected.
                if (value < RepeatDirection.Horizontal || value > RepeatDirection.Vertical)
                    throw new ArgumentOutOfRangeException("ctlCallDisposition_RadioButtonList_Direction_Set");
                ViewState["RepeatDirection"] = value;
            }
        }
        #endregion

        [
        Category ("Behavior"),
        Description("PostBackControl_ValidationGroup"),
        DefaultValue("")
        ]
        public virtual string ValidationGroup
        {
            // Stored on the inner list itself rather than in ViewState, so CreateChildControls
            // copies the list's own value back to it and to the button and validator.
            get { return callDispositionList.ValidationGroup; }
            set { callDispositionList.ValidationGroup = value; }
        }

        /// <summary>
        /// Sobreescriptura de la propietat Controls per forçar la creació dels controls fills
        /// abans d'accedir-hi.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Guarantees the children exist before anyone enumerates or adds to the
                // collection.
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Aquesta funció es cridada en el renderitzament del control i en donar-ho com ha fet,
        /// assegura que en cap moment el botó almenys estarà creat dins del control.
        ///
        /// Significat del nom: CreateChild(CreateSon). Literalment: crea un fill.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Set on every creation, so any CssClass assigned from markup is replaced.
            this.CssClass = "KAKA_Finales";

            if (this.DesignMode == false) // Mode disseny?
            {
                try
                {
                    // Any exception thrown while loading the outcomes, including an empty result,
                    // falls through to the red "no data" label. The list and button are still
                    // added afterwards.
                    Finales finales = Campanya.Finales.In(CallDispositionCodes);

                    // An empty result is turned into an exception so it reaches the same fallback
                    // as a load failure.
                    if (finales.Count > 0)
                    {
                        // The item value is the outcome id as a string. AcceptButton_Click converts it
                        // back with Convert.ToInt32.
                        finales.ForEach(e => callDispositionList.Items.Add(new ListItem(e.Descripcion, e.IdFinal.ToString())));
                    }
                    else
                        throw new Exception();
                }
                catch (Exception) // No candidates dins de la campanya, etc.
                {
                    System.Web.UI.WebControls.Label noDataLabel = new System.Web.UI.WebControls.Label();
                    noDataLabel.Text = Settings.Default.WC_NO_DATA;
                    noDataLabel.ForeColor = Color.Red;
                    
                    this.Controls.Add(noDataLabel);
                }
            }
            else
            {
                // At design time, placeholder items replace real data, so the designer surface
                // shows a sample list without loading any campaign.
                callDispositionList.Items.Clear();
                callDispositionList.Items.Add(string.Format("Designing status example ({0})", Localizer.GetString("ctlCallDisposition_Accept_Text")));
                callDispositionList.Items.Add(string.Format("Check {0}", Localizer.GetString("ctlCallDisposition_Accept_Text")));
                callDispositionList.Items.Add(string.Format("Keep working after for {0}", Localizer.GetString("ctlCallDisposition_Accept_Text")));
            }

            // The list gets a fixed ID so the validator can name it through ControlToValidate.
            callDispositionList.ID = "PIPI_CDList";

            // ***** callDispositionList
            callDispositionList.ValidationGroup = this.ValidationGroup;
            callDispositionList.RepeatColumns = RepeatColumns;
            callDispositionList.RepeatDirection = RepeatDirection;
            Controls.Add(callDispositionList);

            // ******* Separador - HTML
            Controls.Add(new HtmlGenericControl("br"));

            // ***** Lbtn, Botó "Acceptar", creat dinàmicament pel control.
            acceptButton.CssClass = "BUSH_Lbtn";
            // Hooked each time the children are created. The button is a field, so repeated calls
            // to CreateChildControls would attach the handler more than once.
            acceptButton.Click += AcceptButton_Click; // Funció que es cridarà en cada Click
            acceptButton.ValidationGroup = this.ValidationGroup;
            acceptButton.Text = this.Text;
            Controls.Add(acceptButton);
            
            // ***** requiredValidator, Control requerit per evitar que el botó accepti la finalització si no s'ha final escollit
            requiredValidator.ID = "MyValidator";
            // Must run after the list's ID is assigned, because the validator finds its target
            // through this ID.
            requiredValidator.ControlToValidate = callDispositionList.ID;
            requiredValidator.EnableClientScript = true;
            requiredValidator.ForeColor = Color.Red;
            requiredValidator.Text = "*";
            requiredValidator.ToolTip = Settings.Default.WC_MSG_NOT_SELECTED_VALUE;
            // The error message equals the tooltip, so a ValidationSummary shows the same text the
            // "*" shows on hover.
            requiredValidator.ErrorMessage = requiredValidator.ToolTip;
            requiredValidator.Style.Add(HtmlTextWriterStyle.Cursor, "help");
            requiredValidator.ValidationGroup = this.ValidationGroup;
            Controls.Add(requiredValidator);
            
            // Finalització de la creació afegit per mínim.
            base.CreateChildControls();
        }

        /// <summary>
        /// Flow: trace, raise BeforeClick, then record the outcome only if one is selected. Because
        /// handlers run first, they can see SelectedValue before FinalGestion is called.
        /// </summary>
        void AcceptButton_Click(object sender, EventArgs e)
        {
            Traces.Trace(this.ID+"."+this.GetType().Name+": "+Localizer.GetString("ctlCallDisposition_RadioButtonList_InicialEvent"));

            EventHandler eh = (EventHandler)(Events[BeforeClickKey]);
            if (eh != null) eh(this, e); // Crida al gestor d'esdeveniments

            // An empty selection skips recording. A non-numeric value would make Convert.ToInt32
            // throw.
            if (callDispositionList.SelectedValue != String.Empty)
                Gestion.FinalGestion(Convert.ToInt32(callDispositionList.SelectedValue), null, null, null);
        }
    }
}

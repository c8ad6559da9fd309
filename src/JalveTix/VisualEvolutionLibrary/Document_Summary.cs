namespace JalveTix.VisualEvolutionLibrary
{
    #region namespaces : using
    using static JalveTix.EvolutionLibrary.Gestion;
    using JalveTix.EvolutionLibrary.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.Design;
    using System.Web.UI.WebControls; 
    #endregion

    /// <summary>
    /// Visualización del documento principal de la transacción.
    /// </summary>
    [ToolboxBitmap(typeof(ListView))] // Fija el icono de los componentes en el Toolbox.
    [ToolboxData("<{0}:Document_Summary runat=server ></{0}:Document_Summary>")]
    [DisplayName("Document (Summary)")]
    [Designer(typeof(Document_SummaryDesigner))]
    [LocalizedDescription("ctlDocumentInformationPanel")]
    public class Document_Summary : System.Web.UI.WebControls.CompositeControl
    {
        #region private fields : Labels
        private RepeatedListControl tableSuperior = new RepeatedListControl();
        private readonly Document_OpenButton documentButton = new Document_OpenButton { ID = "Document_OpenButton" };
        private readonly Document_TreatedButton documentTreatButton = new Document_TreatedButton { ID = "Document_TreatedButton" };

        // Type labels used to display error messages when they become necessary.
        private System.Web.UI.WebControls.Label LabelError = new System.Web.UI.WebControls.Label();
        #endregion

        /// <summary>
        /// The control renders as a div, so the table, break and buttons are wrapped in one block
        /// element.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        #region ToLabel : property

        /// <summary>
        /// Obtiene o establece el texto de la etiqueta ToLabel.
        /// </summary>
        [LocalizedDescription("ctlToLabel")]
        [DefaultValue("ctlTo")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string ToLabel
        {
            get
            {
                // A null ViewState entry means no value was set, so the localized default is
                // returned; setting null brings the default back.
                if (this.ViewState["ToLabel"] == null)
                    return I18n.Localizer.GetString("ctlTo");
                else
                    return (string)this.ViewState["ToLabel"];
            }

            set { ViewState["ToLabel"] = value; }
        }
        #endregion

        #region FromLabel : property

        /// <summary>
        /// Obtiene o establece el texto de etiqueta FromLabel.
        /// </summary>
        [LocalizedDescription("ctlFromLabel")]
        [DefaultValue("ctlFrom")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string FromLabel
        {
            get
            {
                if (this.ViewState["FromLabel"] == null)
                    return I18n.Localizer.GetString("ctlFrom");
                else
                    return (string)this.ViewState["FromLabel"];

            }

            set { ViewState["FromLabel"] = value; }
        }
        #endregion

        #region SubjectLabel : property

        /// <summary>
        /// Obtiene o establece el texto de etiqueta SubjectLabel.
        /// </summary>
        [LocalizedDescription("ctlSubjectLabel")]
        [DefaultValue("ctlSubject")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string SubjectLabel
        {
            get
            {
                if (this.ViewState["SubjectLabel"] == null)
                    return I18n.Localizer.GetString("ctlSubject");
                else
                    return (string)this.ViewState["SubjectLabel"];
            }

            set { ViewState["SubjectLabel"] = value; }
        }
        #endregion

        #region ChannelLabel : property

        /// <summary>
        ///Obtiene o establece el texto de etiqueta ChannelLabel.
        /// </summary>
        [LocalizedDescription("ctlChannelLabel")]
        [DefaultValue("ctlCanal")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string ChannelLabel
        {
            get
            {
                // This ViewState key differs from the property name; the getter and setter must
                // keep using the same key, or a value set here would never be read back.
                if (this.ViewState["ChannelLabelLabel"] == null)
                    return I18n.Localizer.GetString("ctlCanal");
                else
                    return (string)this.ViewState["ChannelLabelLabel"];
            }

            set { ViewState["ChannelLabelLabel"] = value; }
        }
        #endregion

        #region CreatedOnLabel : property

        /// <summary>
        ///Obtiene o establece el texto de etiqueta CreatedOnLabel.
        /// </summary>
        [LocalizedDescription("ctlCreatedOnLabel")]
        [DefaultValue("ctlCreado")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string CreatedOnLabel
        {
            get
            {
                if (this.ViewState["CreatedOnLabel"] == null)
                    return I18n.Localizer.GetString("ctlCreado");
                else
                    return (string)this.ViewState["CreatedOnLabel"];
            }

            set { ViewState["CreatedOnLabel"] = value; }
        }
        #endregion

        #region OpenButtonText : property

        /// <summary>
        /// Obtiene o establece el texto del botón para abrir el documento. Si el documento ha sido creado en el link, 
        /// el botón debe estar oculto.
        /// </summary>
        [LocalizedDescription("ctlOpenDocumentTextButton")]
        [DefaultValue("ctlOpenDocument")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string OpenButtonText
        {
            get
            {
                if (this.ViewState["OpenButtonText"] == null)
                    return I18n.Localizer.GetString("ctlOpenDocument");
                else
                    return (string)this.ViewState["OpenButtonText"];
            }

            set { ViewState["OpenButtonText"] = value; }
        }
        #endregion

        #region TreatedButtonText : property

        /// <summary>
        /// Obtiene texto del botón para marcar el documento como tratado.
        /// </summary>
        [LocalizedDescription("ctlTreatedDocumentTextButton")]
        [DefaultValue("ctlMarkAsTreated")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string TreatedButtonText
        {
            get
            {
                if (this.ViewState["TreatedButtonText"] == null)
                    return I18n.Localizer.GetString("ctlMarcarLeído");
                else
                    return (string)this.ViewState["TreatedButtonText"];
            }

            set { ViewState["TreatedButtonText"] = value; }
        }
        #endregion

        #region UntreatedButtonText : property

        /// <summary>
        /// Obtiene texto del botón para marcar el documento como NO tratado.
        /// </summary>
        [LocalizedDescription("ctlUntreatedDocumentTextButton")]
        [DefaultValue("ctlMarkAsUntreated")]
        [Browsable(true)]
        [Localizable(true)]
        [Category("Evolution")]
        public string UntreatedButtonText
        {
            get
            {
                // This ViewState key uses a different capitalisation from the property name;
                // ViewState keys are case-sensitive, so the getter and setter must match it
                // exactly.
                if (this.ViewState["UnTreatedButtonText"] == null)
                    return I18n.Localizer.GetString("ctlMarcarNoLeído");
                else
                    return (string)this.ViewState["UnTreatedButtonText"];
            }

            set { ViewState["UnTreatedButtonText"] = value; }
        }
        #endregion

        #region ShowHeaders : property

        /// <summary>
        /// Obtiene o establece un valor indicando si se deben mostrar cabeceras.
        /// </summary>
        [LocalizedDescription("ctlShowHeaders")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Evolution")]
        public bool ShowHeaders
        {
            get
            {
                if (this.ViewState["ShowHeaders"] == null)
                    return true;
                else
                    return (bool)this.ViewState["ShowHeaders"];
            }

            set { ViewState["ShowHeaders"] = value; }
        }
        #endregion

        #region ShowProperties : property

        /// <summary>
        /// Obtiene o establece un valor indicando si se deben mostrar propiedades del documento.
        /// </summary>
        [LocalizedDescription("ctlShowProperties")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Evolution")]
        public bool ShowProperties
        {
            get
            {
                if (this.ViewState["ShowProperties"] == null)
                    return true;
                else
                    return (bool)this.ViewState["ShowProperties"];
            }

            set { ViewState["ShowProperties"] = value; }
        }
        #endregion

        #region ShowButtons : property

        /// <summary>
        /// Obtiene o establece un valor indicando si se deben mostrar los botones.
        /// </summary>
        [LocalizedDescription("ctlShowButtons")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Evolution")]
        public bool ShowButtons
        {
            get
            {
                if (this.ViewState["ShowButtons"] == null)
                    return true;
                else
                    return (bool)this.ViewState["ShowButtons"];
            }

            set { ViewState["ShowButtons"] = value; }
        }
        #endregion

        #region IdDocument : property

        /// <summary>
        /// Obtiene o establece el IdDocument para mostrar en el formulario. Si vale -1,
        /// el IdDocument se tomará del Documento del Contacto principal.
        /// </summary>
        [DisplayName("IdDocument.")]
        [Browsable(true)]
        [DefaultValue(-1L)]
        [Category("Evolution")]
        public long IdDocument
        {
            get
            {
                object idDocument = ViewState["IdDocument"];
                // Without a stored value the id is -1, which means the document is taken from the
                // initial contact of the transaction.
                if (idDocument == null)
                    idDocument = -1L;

                return (long)idDocument;
            }
            set
            {
                ViewState["IdDocument"] = value;
                // The open button also receives the id right away, so it stays in step even when
                // the value changes after the child controls were created.
                documentButton.IdDocument = value;
            }
        }
        #endregion

        #region Controls : property

        /// <summary>
        /// Obtiene la colección de controles de este control compuesto.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Reading Controls forces CreateChildControls to run first, so callers never see
                // an empty tree before the buttons, table and error label exist.
                EnsureChildControls();
                return base.Controls;
            }
        }
        #endregion

        #region RepeatColumns : property

        /// <summary>
        /// Obtiene el número de filas mostradas en la tabla de interior del panel.
        /// </summary>
        [Category("Layout")]
        [Description("CustomerData_LabelGroup_RepeatColumns")]
        [DefaultValue(0)]
        public virtual int RepeatColumns
        {
            get
            {
                object o = ViewState["RepeatColumns"];
                if (o != null)
                    return (int)o;
                else
                    return 0;
            }
            set
            {
                // Zero is allowed and is passed to the inner table unchanged; only negative counts
                // are rejected.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                ViewState["RepeatColumns"] = value;
            }
        }
        #endregion

        #region RepeatDirection : property

        /// <summary>
        /// Obtiene la propiedad RepeatDirection.
        /// </summary>
        [Category("Layout")]
        [Description("Item_RepeatDirection")]
        [DefaultValue(RepeatDirection.Vertical)]
        public virtual RepeatDirection RepeatDirection
        {
            get
            {
                object o = ViewState["RepeatDirection"];
                if (o != null)
                    return (RepeatDirection)o;
                else
                    return RepeatDirection.Vertical;
            }
            set
            {
                // RepeatDirection has only Horizontal (0) and Vertical (1), so any cast integer
                // outside 0..1 is rejected.
                if (value < 0 || value > RepeatDirection.Vertical)
                    throw new ArgumentOutOfRangeException("value");

                ViewState["RepeatDirection"] = value;
            }
        }
        #endregion

        #region RepeatLayout : property

        /// <summary>
        /// Obtiene la distribución del contenido del panel. Puede ser en forma de tabla o de Flow control.
        /// </summary>
        /// <returns></returns>
        [Category("Layout")]
        [Description("Item_RepeatDirection")]
        [DefaultValue(RepeatLayout.Table)]
        public virtual RepeatLayout RepeatLayout
        {
            get
            {
                object o = ViewState["RepeatLayout"];
                if (o != null)
                    return (RepeatLayout)o;
                else
                    return RepeatLayout.Table;
            }
            set
            {
                // RepeatLayout values run from Table (0) to OrderedList, the last member, so
                // numbers outside that range are rejected.
                if (value < 0 || value > RepeatLayout.OrderedList)
                    throw new ArgumentOutOfRangeException("value");

                ViewState["RepeatLayout"] = value;
            }
        }
        #endregion

        #region CellPadding : property

        /// <summary>
        /// Internal. Get/set {int}: Get/set the number of pixels of padding between each cell.
        /// </summary>
        /// <returns></returns>
        [Category("Layout")]
        [DefaultValue(-1)]
        [Localizable(true)]
        [Description("The padding between each item.")]
        public virtual int CellPadding
        {
            get
            {
                // ControlStyleCreated is checked first so that reading the padding does not create
                // a style on the inner table; without a style the value is -1.
                if (tableSuperior.ControlStyleCreated && tableSuperior.ControlStyle != null)
                    return ((TableStyle)tableSuperior.ControlStyle).CellPadding;
                return -1;
            }
            set
            {
                ((TableStyle)tableSuperior.ControlStyle).CellPadding = value;
            }
        }
        #endregion

        #region CellSpacing : property

        /// <summary>
        /// Get/set {int}: Obtiene/Establece el número de píxeles que deberán existir
        /// entre cada celda del panel.
        /// </summary>
        /// <returns></returns>
        [Category("Layout")]
        [DefaultValue(-1)]
        [Localizable(true)]
        [Description("The spacing between each item.")]
        public virtual int CellSpacing
        {
            get
            {
                // As with CellPadding, no style is created just to read the value; -1 is returned
                // until one exists.
                if (!tableSuperior.ControlStyleCreated)
                    return -1;

                return ((TableStyle)tableSuperior.ControlStyle).CellSpacing;
            }
            set
            {
                ((TableStyle)tableSuperior.ControlStyle).CellSpacing = value;
            }
        }
        #endregion

        #region LabelStyle : property

        /// <summary>
        /// Estilo del texto de etiquetas mostradas en la tabla superior del documento.
        /// </summary>
        [LocalizedDescription("ctlLabelsStyle")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DefaultValue(null)]
        [Category("Styles")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public System.Web.UI.WebControls.Style LabelStyle
        {
            get
            {
                return tableSuperior.GetLabelStyle();
            }
        }
        #endregion

        #region ValueStyle : property

        /// <summary>
        /// Obtiene o establece el estilo de los valores mostrados en la tabla superior
        /// del documento.
        /// </summary>
        [LocalizedDescription("ctlValuesStyles")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DefaultValue(null)]
        [Category("Styles")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public System.Web.UI.WebControls.Style ValueStyle
        {
            get
            {
                return tableSuperior.GetValueStyle();
            }
        }
        #endregion

        #region Item <CreateChildControls> (override)

        protected override void CreateChildControls()
        {
            #region Muestro Label de Error

            // The error label is added first, hidden and empty, so it sits above the table and a
            // failure in OnPreRender only has to fill and show it.
            Controls.Add(LabelError);
            LabelError.Text = string.Empty;
            LabelError.Visible = false;
            LabelError.Font.Italic = true;
            #endregion

            // CreateChildControls can run more than once for the same instance, so the table is
            // emptied before the control tree is rebuilt.
            tableSuperior.Items.Clear();
            Controls.Add(tableSuperior);
            Controls.Add(new PlainHtmlControl("<br />"));
            #region Añado etiquetas a la tabla superior

            // In the designer there is no transaction, so fixed sample rows and texts are shown in
            // place of real data.
            if (DesignMode)
            {
                if (ShowHeaders)
                {
                    addTableItemSuperior(
                        FromLabel,
                        I18n.Localizer.GetString("ctlFromExample"));

                    addTableItemSuperior(
                        ToLabel,
                        I18n.Localizer.GetString("ctlToExample"));

                    addTableItemSuperior(
                        SubjectLabel,
                        I18n.Localizer.GetString("ctlSubjectLabelExample"));

                    addTableItemSuperior(
                        ChannelLabel,
                        I18n.Localizer.GetString("ctlCanal"));

                    addTableItemSuperior(
                        CreatedOnLabel,
                        "5-5-2012");
                }

                if (ShowProperties)
                {
                    addTableItemSuperior(
                        I18n.Localizer.GetString("MyPropertyTitle"),
                        I18n.Localizer.GetString("MyPropertyValue"));
                    addTableItemSuperior(
                        I18n.Localizer.GetString("MyPropertyTitle2"),
                        I18n.Localizer.GetString("MyPropertyValue2"));
                }

                // Open Document button
                documentButton.CssClass = "ActionButtons";
                documentButton.Text = OpenButtonText;

                // Mark as treated button
                documentTreatButton.CssClass = "ActionButtons";
                documentTreatButton.TextUntreated = UntreatedButtonText;
                documentTreatButton.TextTreated = TreatedButtonText;
            }

            // Open Document button
            documentButton.CssClass = "ActionButtons";
            documentTreatButton.CssClass = "ActionButtons";

            // Open Document button
            documentButton.Text = OpenButtonText;
            // The id is passed again here because the setter may have run before this control was
            // created or restored from ViewState.
            documentButton.IdDocument = IdDocument;
            #endregion

            tableSuperior.CssClass = "tableSuperior";

            // Columnas
            tableSuperior.SetRepeatColumns(RepeatColumns);
            // Dirección
            tableSuperior.SetRepeatDirection(RepeatDirection);
            // Layout
            tableSuperior.SetRepeatLayout(RepeatLayout);

            #region Documento particular
            // The buttons are wrapped in a label so both appear on one line below the table.
            if (ShowButtons)
            {
                System.Web.UI.WebControls.Label labelUnderButton = new System.Web.UI.WebControls.Label();
                labelUnderButton.Controls.Add(documentButton);

                // Si el idDocument es -1, queremos ver los controles.
                if (IdDocument == -1)
                {
                    // Añadimos un separador entre los botones.
                    labelUnderButton.Controls.Add(
                        new System.Web.UI.WebControls.Label
                        {
                            Text = string.Empty,
                            Width = System.Web.UI.WebControls.Unit.Pixel(100)
                        });
                }
                else
                    documentTreatButton.Visible = false;

                // Documento para marcar como tratado.
                labelUnderButton.Controls.Add(documentTreatButton);

                // The button group goes last, after the table and its line break.
                Controls.Add(labelUnderButton);
            }

            #endregion
        }
        #endregion

        #region Item <OnPreRender> (override)

        protected override void OnPreRender(EventArgs e)
        {
            // CreateChildControls may already have filled the table with design-time sample rows,
            // so it is emptied before the real rows are added; otherwise rows would appear twice.
            tableSuperior.Items.Clear();

            // Recuperamos los datos siempre. Cuando estamos diseñando o cuando no.
            Contacto c = Transaccion.ContactoInicial;
            
            // Documento obtenido.
            Document documento;
            
            // Any failure below is caught, including a null initial contact or document, which
            // surfaces as a NullReferenceException; the message goes into LabelError and
            // placeholder rows are shown instead.
            try
            {
                // Obtengo el documento.
                if (IdDocument == -1)
                    documento = c.Document;
                else
                    documento = new Document(IdDocument);

                // Load runs before the existence check because the check below reads
                // documento.IdDocument, which is only known after loading.
                documento.Load(bProcessItemCollections:false);

                // Si el documento no existe que de error.
                if (!DesignMode && (IdDocument == -1
                    ? (Transaccion.ContactoInicial == null || Transaccion.ContactoInicial.Document == null || Transaccion.ContactoInicial.Document.IdDocument <= 0)
                    : documento.IdDocument <= 0))
                    throw new Exception(I18n.Localizer.GetString("Error:NotFound"));

                // Cabeceras.
                if (ShowHeaders)
                {
                    addTableItemSuperior(FromLabel, c.Origen);
                    addTableItemSuperior(ToLabel, c.Destino);
                    addTableItemSuperior(SubjectLabel, documento.Subject);
                    addTableItemSuperior(ChannelLabel, c.CanalString);
                    addTableItemSuperior(CreatedOnLabel, documento.CreatedOn.ToString());
                }
                // Propiedades del documento.
                if (ShowProperties)
                    foreach (var item in documento.Properties)
                        addTableItemSuperior(item.Key, item.Value);


                LabelError.Text = string.Empty;
                // Hidden, the error label keeps its place among the children for the postback.
                LabelError.Visible = false;
            }
            catch (Exception ex)
            {
                // If there is an error, the control tree must not be disturbed. We choose the LabelError.
                LabelError.Visible = true;
                LabelError.Text = I18n.Localizer.GetString("Error:ThereAreErrors") + ex.Message;

                // If it shows headers, add some labels.
                if (ShowHeaders)
                {
                    // c may be null here because the exception may have come from reading the
                    // initial contact, so each contact field falls back to an empty string.
                    addTableItemSuperior(FromLabel, c != null ? c.Origen : string.Empty);
                    addTableItemSuperior(ToLabel, c != null ? c.Destino : string.Empty);
                    addTableItemSuperior(SubjectLabel, string.Empty);
                    addTableItemSuperior(ChannelLabel, c != null ? c.CanalString : string.Empty);
                    addTableItemSuperior(CreatedOnLabel, "5-5-2012");
                }

                // If it shows properties, show some equal to the scheduled.
                if (ShowProperties)
                {
                    // These are the same sample property rows used in design mode, so the layout
                    // keeps its shape when loading fails.
                    addTableItemSuperior(I18n.Localizer.GetString("MyPropertyTitle"), I18n.Localizer.GetString("MyPropertyValue"));
                    addTableItemSuperior(I18n.Localizer.GetString("MyPropertyTitle2"), I18n.Localizer.GetString("MyPropertyValue2"));
                }
            }

            // Ancho del panel
            tableSuperior.Width = System.Web.UI.WebControls.Unit.Percentage(100);

            // Columnas
            tableSuperior.SetRepeatColumns(RepeatColumns);
            // Dirección
            tableSuperior.SetRepeatDirection(RepeatDirection);
            // Layout
            tableSuperior.SetRepeatLayout(RepeatLayout);
            // Button texts are assigned again just before rendering so label changes made after
            // CreateChildControls, such as from ViewState or code, still appear.
            documentButton.Text = OpenButtonText;
            documentTreatButton.TextUntreated = UntreatedButtonText;
            documentTreatButton.TextTreated = TreatedButtonText;
            // The base call comes last so every table and button change above is in place before
            // the base pre-render runs.
            base.OnPreRender(e);
        }
        #endregion
        #region Item <addTableItemSuperior> (private)

        /// <summary>
        /// Añade una entrada a la tabla superior del documento.
        /// </summary>
        /// <param name="Title">Título</param>
        /// <param name="Valor">Valor</param>
        private void addTableItemSuperior(string Title, string Valor)
        {
            // Rows are shown in the order they are added; repeated titles are kept as separate
            // rows.
            tableSuperior.Items.Add(new KeyValuePair<string, string>(Title, Valor));
        }
        #endregion
    }
}

using System;
using Drw = System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public abstract class Base_Viewer : CompositeControl
    {
        /// <summary>
        /// App-relative folder under which the library's Resources pages are served.
        /// </summary>
        public static readonly string relative = "~/";

        #region Controles
        private static readonly string WC_ORIGEN = ResourceDecoder.DecodeString(-507867497);
        private static readonly string WC_DESTINO = ResourceDecoder.DecodeString(-507867481);
        private static readonly string WC_ASUNTO = ResourceDecoder.DecodeString(-507867829);

        private Style _ButtonPanelStyle;
        protected Panel ButtonPanel = new Panel();
        protected HtmlGenericControl ButtonPanelSeparator = new HtmlGenericControl("hr") { EnableViewState = false };
        protected WebControl DocumentPanel { get { return _DocumentPanel; } }
        private readonly EmailHeaderPanel _DocumentPanel = new EmailHeaderPanel();
        protected HtmlGenericControl HeaderPanelSeparator = new HtmlGenericControl("hr") { EnableViewState = false };
        private Style _Viewer_DocumentPanelStyle;
        protected Label ErrorLabel = new Label();
        protected Base_Viewer()
        {
            _Viewer_DocumentPanelStyle = new Style();
            _ButtonPanelStyle = new Style();
        }

        /// <summary>
        /// Obtiene un objeto <see cref="T:System.Web.UI.WebControls.Style"/> que representa el estilo del panel de botones del visor de documentos.
        /// </summary>
        /// <returns>
        /// Un objeto <see cref="T:System.Web.UI.WebControls.Style"/> que representa el estilo del panel de botones del visor de documentos.
        /// </returns>
        [Category("Styles")]
        [DefaultValue((string)null)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("ctlBase_Viewer_ButtonPanelStyle_Desc")]
        public Style ButtonPanelStyle
        {
            get { return _ButtonPanelStyle; }
        }

        /// <summary>
        /// Obtiene un objeto <see cref="T:System.Web.UI.WebControls.Style"/> que representa el estilo de los paneles del visor de documentos.
        /// </summary>
        /// <returns>
        /// Un objeto <see cref="T:System.Web.UI.WebControls.Style"/> que representa el estilo de los paneles del visor de documentos.
        /// </returns>
        [PersistenceMode(PersistenceMode.Attribute)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Styles")]
        [DefaultValue((string)null)]
        [LocalizedDescription("ctlBase_Viewer_Viewer_DocumentPanelStyle_Desc")]
        public Style Viewer_DocumentPanelStyle
        {
            get { return _Viewer_DocumentPanelStyle; }
        }

        /// <summary>
        /// Obtiene o establece el estilo de la etiqueta de las cabeceras de los documentos.
        /// </summary>
        /// <returns>
        /// El estilo de la etiqueta de las cabeceras de los documentos.
        /// </returns>
        [LocalizedDescription("ctlBase_Viewer_HeadersPanelsLabelStyle_Desc")]
        [Category("Styles")]
        [DefaultValue((string)null)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public Style HeadersPanelsLabelStyle
        {
            get { return _DocumentPanel.GetLabelStyle(); }
        }

        /// <summary>
        /// Obtiene o establece el estilo del valor de las cabeceras de los documentos.
        /// </summary>
        /// <returns>
        /// El estilo del valor de las cabeceras de los documentos.
        /// </returns>
        [NotifyParentProperty(true)]
        [LocalizedDescription("ctlBase_Viewer_HeadersPanelsValueStyle_Desc")]
        [DefaultValue((string)null)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [Category("Styles")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style HeadersPanelsValueStyle
        {
            get { return _DocumentPanel.GetValueStyle(); }
        }

        /// <summary>
        /// Obtiene o establece la propiedad que indica le número de columnas del panel de las cabeceras.
        /// </summary>
        [LocalizedDescription("ctlGen_RepeatColumns_Desc")]
        [Category("Layout")]
        [DefaultValue(0)]
        public int HeaderPanelRepeatColumns
        {
            get
            {
                object o = ViewState["HeaderPanelRepeatColumns"];
                return (o == null) ? 0 : (int)o;
            }
            set
            {
                // value es de tipo integer, por lo que el tipo ya está validado y no hay que validarlo.                
                // Por lo tanto, sólo comprobaremos que se encuentre entre un intervalo.
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                ViewState["HeaderPanelRepeatColumns"] = value;
            }
        }

        /// <summary>
        /// Obtiene o establece la propiedad que indica la dirección de las cabeceras en la que se muestran en el control.
        /// </summary>        
        [Category("Layout")]
        [LocalizedDescription("ctlGen_RepeatDirection_Desc")]
        [DefaultValue(RepeatDirection.Vertical)]
        public RepeatDirection HeaderPanelRepeatDirection
        {
            get
            {
                object o = ViewState["HeaderPanelRepeatDirection"];
                return (o == null) ? RepeatDirection.Vertical : (RepeatDirection)o;
            }
            set
            {
                // value es de tipo RepeatDirection, por lo que el tipo ya está validado y no hay que validarlo.                
                // Por lo tanto, sólo comprobaremos que se encuentre entre un intervalo.
                if (value < RepeatDirection.Horizontal || value > RepeatDirection.Vertical) throw new ArgumentOutOfRangeException("value");
                ViewState["HeaderPanelRepeatDirection"] = value;
            }
        }

        /// <summary>
        /// Obtiene o establece la propiedad que indica el método por el cual se muestran las cabeceras en el control.
        /// </summary>        
        [Category("Layout")]
        [DefaultValue(RepeatLayout.Table)]
        [LocalizedDescription("ctlGen_RepeatLayout_Desc")]
        public RepeatLayout HeaderPanelRepeatLayout
        {
            get
            {
                object o = ViewState["HeaderPanelRepeatLayout"];
                return (o == null) ? RepeatLayout.Table : (RepeatLayout)o;
            }
            set
            {
                // value es de tipo RepeatLayout, por lo que el tipo ya está validado y no hay que validarlo.                
                // Por lo tanto, sólo comprobaremos que se encuentre entre un intervalo.
                if (value < RepeatLayout.Table || value > RepeatLayout.UnorderedList) throw new ArgumentOutOfRangeException("value");
                ViewState["HeaderPanelRepeatLayout"] = value;
            }
        }

        /// <summary>
        /// Obtiene o establece la propiedad que indica el número de columnas a rellenar en cada una de las filas de la tabla de las cabeceras.
        /// </summary>
        [Category("Layout")]
        [DefaultValue(-1)]
        [Localizable(true)]
        [LocalizedDescription("ctlGen_CellPadding_Desc")]
        public int HeaderPanelCellPadding
        {
            // Reading does not create the control style; -1 means the value has not been set. The
            // setter casts ControlStyle to TableStyle and creates it on first access.
            get { return (DocumentPanel.ControlStyleCreated) ? ((TableStyle)DocumentPanel.ControlStyle).CellPadding : -1; }
            set
            {
                ((TableStyle)DocumentPanel.ControlStyle).CellPadding = value;
            }
        }

        /// <summary>
        /// Obtiene o establece la propiedad que indica el número de columnas a dejar entre las celdas de la tabla de las cabeceras.
        /// </summary>
        [DefaultValue(-1)]
        [Category("Layout")]
        [LocalizedDescription("ctlGen_CellSpacing_Desc")]
        [Localizable(true)]
        public int HeaderPanelCellSpacing
        {
            get { return (DocumentPanel.ControlStyleCreated) ? ((TableStyle)DocumentPanel.ControlStyle).CellSpacing : -1; }
            set
            {
                ((TableStyle)DocumentPanel.ControlStyle).CellSpacing = value;
            }
        }

        /// <summary>
        /// Obtiene la colección de objetos <see cref="T:System.Web.UI.Control"/> hijo de un control del servidor.
        /// </summary>
        /// <returns>
        /// Objeto <see cref="T:System.Web.UI.ControlCollection"/> que contiene los controles hijo de un control del servidor.El valor predeterminado es una colección vacía.
        ///         </returns>
        public override ControlCollection Controls
        {
            get
            {
                // Building the child controls first means callers always get the full collection,
                // never an empty one from before creation.
                EnsureChildControls();
                return base.Controls;
            }
        }

        #endregion

        #region Protegidos

        /// <summary>
        /// Left empty on purpose, so the base CompositeControl behaviour is replaced with no
        /// action; derived classes add their own children.
        /// </summary>
        protected override void CreateChildControls()
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        /// <summary>
        /// Método para inicializar los controles.
        /// </summary>                
        protected virtual void SetInitValues(bool documentHeadersVisible, bool documentPropertiesVisible)
        {
            // Resets the error label and removes the headers from an earlier call, so calling this
            // again does not duplicate headers.
            ErrorLabel.Text = string.Empty; ErrorLabel.Visible = false; ErrorLabel.Font.Italic = true;
            _DocumentPanel.Items.Clear();
            // The document panel and its separator are hidden only when both headers and
            // properties are hidden; they are never made visible again here.
            if (!documentHeadersVisible)
            {
                if (!documentPropertiesVisible)
                {
                    DocumentPanel.Visible = false;
                    HeaderPanelSeparator.Visible = false;
                }
            }
            _DocumentPanel.Width = new Unit("100%");
            // The layout values are copied from this control's ViewState into the inner panel on
            // every call, so changes made after this call do not reach the panel until it runs
            // again.
            _DocumentPanel.SetRepeatColumns(HeaderPanelRepeatColumns);
            _DocumentPanel.SetRepeatDirection(HeaderPanelRepeatDirection);
            _DocumentPanel.SetRepeatLayout(HeaderPanelRepeatLayout);

            // MergeWith only fills in style values the panel does not already have, so values
            // already set on the panel win over the configured style.
            DocumentPanel.ControlStyle.MergeWith(Viewer_DocumentPanelStyle);
            ButtonPanel.ControlStyle.MergeWith(ButtonPanelStyle);
        }

        /// <summary>
        /// Añade las cabeceras de un documento a la colección de cabeceras del control DocumentPanel.
        /// </summary>
        /// <param name="documentHeadersVisible">Indica si las cabeceras del documento son visibles.</param>
        /// <param name="documentPropertiesVisible">Indica si las propiedades del documento son visibles.</param>
        /// <param name="document">
        ///     Documento a partir del cual se obtendrán los datos de las cabeceras.
        ///     Si no se especifica o es nulo, entonces se utilizará el mensaje inicial (accesible a través de la clase Transaccion).
        /// </param>
        protected virtual void SetHeaderValues(bool documentHeadersVisible, bool documentPropertiesVisible, Document document = null)
        {
            // At design time no document is loaded; sample values from the localized resources are
            // shown so the layout can be previewed.
            if (DesignMode)
            {
                if (documentHeadersVisible)
                {
                    AddHeader(WC_ORIGEN, Localizer.GetString("ctlBase_Viewer_AddHeader_SubjectDemo"));
                    AddHeader(WC_DESTINO, Localizer.GetString("ctlBase_Viewer_AddHeader_NameDemo"));
                    AddHeader(WC_ASUNTO, Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelDemo"));
                    AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelLabel"), Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelLabel"));
                    // Fixed sample date so the designer output does not change from one render to
                    // the next.
                    DateTime dt = new DateTime(2000, 1, 1, 0, 0, 0);
                    AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_CreatedOn"), string.Format("{0} {1}", dt.ToShortDateString(), dt.ToShortTimeString()));
                }

                if (documentPropertiesVisible)
                {
                    AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyKey") + " x", Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyValue") + " x");
                    AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyKey") + " y", Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyValue") + " y");
                }
            }
            else
            {
                // c and d are read before the try block; a null initial contact leaves both null, and
                // the error handling below shows the load error with empty headers.
                Contacto c = Transaccion.ContactoInicial;
                Document d = c?.Document;

                try
                {
                    // When no document is passed, or it has the same IdDocument as the initial
                    // contact's document, the initial contact's document is loaded and used; any
                    // other document is loaded on its own, but sender, recipient and channel still
                    // come from the initial contact.
                    if (document == null || (document.IdDocument == d.IdDocument))
                    {
                        d.Load(false);

                        if (!DesignMode)
                        {
                            // This check runs after d.Load, so a failed load or a missing contact
                            // surfaces as an exception here and falls through to the catch block,
                            // which shows the error label with placeholder headers.
                            if (Transaccion.ContactoInicial == null || Transaccion.ContactoInicial.Document == null || Transaccion.ContactoInicial.Document.IdDocument <= 0)
                                throw new Exception(Settings.Default.WC_MSG_DOC_NOT_AVAILABLE);
                        }

                        if (documentHeadersVisible)
                        {
                            AddHeader(WC_ORIGEN, c.Origen);
                            AddHeader(WC_DESTINO, c.Destino);
                            AddHeader(WC_ASUNTO, d.Subject);
                            AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelLabel"), c.CanalString);
                            AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_CreatedOn"), d.CreatedOn.ToString());
                        }

                        if (documentPropertiesVisible)
                        {
                            foreach (KeyValuePair<string, string> kvp in d.Properties)
                            {
                                AddHeader(kvp.Key, kvp.Value);
                            }
                        }
                    }
                    else
                    {
                        document.Load(false);

                        if (!DesignMode)
                        {
                            if (document.IdDocument <= 0)
                                throw new Exception(Settings.Default.WC_MSG_DOC_NOT_AVAILABLE);
                        }

                        if (documentHeadersVisible)
                        {
                            AddHeader(WC_ORIGEN, c.Origen);
                            AddHeader(WC_DESTINO, c.Destino);
                            AddHeader(WC_ASUNTO, document.Subject);
                            // Here the channel is passed as an object and rendered with ToString,
                            // while the other branches use CanalString; a null value becomes an
                            // empty string.
                            AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelLabel"), c.Canal);
                            AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_CreatedOn"), document.CreatedOn.ToString());
                        }

                        if (documentPropertiesVisible)
                        {
                            foreach (KeyValuePair<string, string> kvp in document.Properties)
                            {
                                AddHeader(kvp.Key, kvp.Value);
                            }
                        }
                    }

                    // A successful load clears any error text left from an earlier call.
                    ErrorLabel.Text = string.Empty;
                    ErrorLabel.Visible = false;
                }
                catch (Exception ex)
                {
                    ErrorLabel.Visible = true;
                    // WC_MSG_LOAD_CONTROL is used as a format string and receives the exception
                    // message as argument {0}.
                    ErrorLabel.Text = string.Format(Settings.Default.WC_MSG_LOAD_CONTROL, ex.Message);

                    if (documentHeadersVisible)
                    {
                        AddHeader(WC_ORIGEN, c?.Origen);
                        AddHeader(WC_DESTINO, c?.Destino);
                        AddHeader(WC_ASUNTO, d?.Subject);
                        AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_ChannelLabel"), c?.CanalString);
                        // The creation date is shown as the fixed sample date 1/1/2000 00:00,
                        // formatted with the current culture's short date and short time patterns.
                        DateTime dt = new DateTime(2000, 1, 1, 0, 0, 0);
                        AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_CreatedOn"), string.Format("{0} {1}", dt.ToShortDateString(), dt.ToShortTimeString()));
                    }

                    if (documentPropertiesVisible)
                    {
                        // Sample properties "x" and "y" stand in for the real properties when
                        // loading fails, the same as at design time.
                        AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyKey") + " x", Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyValue") + " x");
                        AddHeader(Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyKey") + " y", Localizer.GetString("ctlBase_Viewer_AddHeader_PropertyValue") + " y");
                    }
                }
            }
        }

        /// <summary>
        /// Limpia todas las cabeceras añadidas.
        /// </summary>
        protected void ClearHeaders()
        {
            _DocumentPanel.Items.Clear();
        }

        /// <summary>
        /// Añade una cabecera a la colección del crontrol DocumentPanel.
        /// </summary>
        /// <param name="key">Cadena que representa la etiqueta de la cabecera.</param>
        /// <param name="value">Cadena que representar el valor de la cabecera.</param>
        protected void AddHeader(string key, string value)
        {
            _DocumentPanel.Items.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Añade una cabecera a la colección del crontrol DocumentPanel.
        /// </summary>
        /// <param name="key">Cadena que representa la etiqueta de la cabecera.</param>
        /// <param name="value">Objeto que representar el valor de la cabecera que se utilizará para llamar al método <see>ToString</see> del mismo.</param>
        protected void AddHeader(string key, object value)
        {
            // A null value is stored as an empty string so ToString cannot throw.
            if (value == null)
                value = string.Empty;

            _DocumentPanel.Items.Add(new KeyValuePair<string, string>(key, value.ToString()));
        }

        #endregion
    }
}

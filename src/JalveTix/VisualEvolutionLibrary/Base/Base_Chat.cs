using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using HtmlTextWriter = System.Web.UI.HtmlTextWriter;

using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;

using JalveTix.EvolutionLibrary.Models;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    /// <summary>
    /// A Web Control which allows to display document (sended or received).
    /// </summary>
    public abstract class Base_Chat : CompositeControl
    {
        /// <summary>
        /// Determines if the message label is visible.
        /// </summary>
        protected bool MsgLabelVisible;

        /// <summary>
        /// Body Panel Style.
        /// </summary>
        private Style _bodyPanelStyle;

        /// <summary>
        /// Parameters Panel Style.
        /// </summary>
        private Style _parametersPanelStyle;

        /// <summary>
        /// The body panel
        /// </summary>
        protected Panel BodyPanel = new Panel { ID = "BodyPanel" };

        /// <summary>
        /// The headers list.
        /// </summary>
        private readonly EmailHeaderPanel _mHeaders = new EmailHeaderPanel();

        /// <summary>
        /// The parameters panel
        /// </summary>
        protected Panel ParametersPanel = new Panel();

        /// <summary>
        /// The error label
        /// </summary>
        protected Label ErrorLabel = new Label();

        /// <summary>
        /// The logo panel
        /// </summary>
        internal HtmlGenericControl LogoPanel = new HtmlGenericControl("div") { ID = "LogoPanel", EnableViewState = false };

        /// <summary>
        /// The logo panel separator
        /// </summary>
        protected HtmlGenericControl LogoPanelSeparator = new HtmlGenericControl("hr") { EnableViewState = false };

        /// <summary>
        /// The body panel separator
        /// </summary>
        protected HtmlGenericControl BodyPanelSeparator = new HtmlGenericControl("hr") { EnableViewState = false };

        /// <summary>
        /// The MSG label
        /// </summary>
        protected Label MsgLabel = new Label { ID = "MsgLabel" };

        /// <summary>
        /// The MSG label text
        /// </summary>
        protected string MsgLabelText = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Base_Chat"/> class.
        /// </summary>
        protected Base_Chat()
        {
            // Default sizes are set here so both style properties hold a value before any markup
            // or designer assignment replaces them. Note that the 100px and 32px heights differ
            // from the unitless values Base_Editor uses.
            this.BodyPanelStyle = new Style { Height = new Unit("100px") };
            this.ParametersPanelStyle = new Style { Height = new Unit("32px") };
        }

        /// <summary>
        /// Gets or sets the body panel style.
        /// </summary>
        /// <value>
        /// The body panel style.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        NotifyParentProperty(true),
        DefaultValue(null), LocalizedDescription("ctlBase_Editor_BodyPanelStyle_Desc")]
        public Style BodyPanelStyle
        {
            get
            {
                return this._bodyPanelStyle;
            }

            set
            {
                this._bodyPanelStyle = value;
            }
        }
        /// <summary>
        /// Gets or sets the parameters panel style.
        /// </summary>
        /// <value>
        /// The parameters panel style.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.Attribute),
        NotifyParentProperty(true),
        DefaultValue(null), LocalizedDescription("ctlBase_Editor_ParametersPanelStyle_Desc")]
        public Style ParametersPanelStyle
        {
            get
            {
                return this._parametersPanelStyle;
            }

            set
            {
                this._parametersPanelStyle = value;
            }
        }

        /// <summary>
        /// Gets a <see cref="T:System.Web.UI.ControlCollection" /> object that represents the child controls for a specified server control in the UI hierarchy.
        /// </summary>
        /// <returns>The collection of child controls for the specified server control.</returns>
        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }
        
        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        /// <summary>
        /// Sets the initialize values.
        /// </summary>
        /// <param name="documentHeadersVisible">if set to <c>true</c> [document headers visible].</param>
        /// <param name="documentPropertiesVisible">if set to <c>true</c> [document properties visible].</param>
        protected virtual void SetInitValues(bool documentHeadersVisible, bool documentPropertiesVisible)
        {
        }

        /// <summary>
        /// Sets the header values.
        /// </summary>
        /// <param name="documentHeadersVisible">if set to <c>true</c> [document headers visible].</param>
        /// <param name="documentPropertiesVisible">if set to <c>true</c> [document properties visible].</param>
        protected virtual void SetHeaderValues(bool documentHeadersVisible, bool documentPropertiesVisible, Document document = null)
        {
            #region DesignMode
            // At design time there is no live transaction to read from. Only placeholder rows are
            // added, and the method returns before touching Transaccion.
            if (this.DesignMode)
            {
                if (documentHeadersVisible)
                {
                    this.AddHeader(Settings.Default.WC_DEST, Localizer.GetString("ctrlBaseChat_HeaderDestDesignValue"));
                    this.AddHeader(Settings.Default.WC_ORIG, Localizer.GetString("ctrlBaseChat_HeaderOrigDesignValue"));
                    this.AddHeader(Settings.Default.WC_SUBJECT, Localizer.GetString("ctrlBaseChat_HeaderSubjectDesignValue"));
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderCanalText"), Localizer.GetString("ctrlBaseChat_HeaderCanalText"));
                    // A fixed date stands in for a real one so the designer shows the WC_DATE
                    // layout. WC_DATE gets the short date as argument 0 and the short time as
                    // argument 1.
                    DateTime dt = new DateTime(2000, 1, 1, 0, 0, 0);
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderDateText"), string.Format(Settings.Default.WC_DATE, dt.ToShortDateString(), dt.ToShortTimeString()));
                }
                if (documentPropertiesVisible)
                {
                    // The two numbered property rows only show where document properties will
                    // appear. Each key and value gets a " 1" or " 2" suffix so the rows stay
                    // distinct.
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_DocumentPropertiesGroupBox") + " 1", Localizer.GetString("ctrlBaseChat_HeaderProperty") + " 1");
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_DocumentPropertiesGroupBox") + " 2", Localizer.GetString("ctrlBaseChat_HeaderProperty") + " 2");
                }
                return;
            }
            #endregion

            // The initial contact of the current transaction supplies the recipient, sender and
            // channel in every branch below, including the error fallback.
            var ct = Transaccion.ContactoInicial;

            // This is read outside the try block, so the catch block can still use doc for its
            // fallback subject; with no contact, or a contact with no document, it is null and
            // the try block fails into the catch block.
            Document doc = ct?.Document;
            try
            {
                // A null argument, or one with the same id as the contact's own document, is
                // served from the contact's document. Any other document is loaded on its own,
                // with header values still taken from ct.
                if (document == null || document.IdDocument == doc.IdDocument)
                {
                    // The document is loaded before the availability check below. An exception
                    // from either one ends in the catch block with the error label shown.
                    doc.Load(false);
                    #region DesignMode.Else
                    if (!this.DesignMode) // Esto solo se puede usar si no estamos en tiempo de diseño
                    {
                        // This rejects a missing contact, a missing document, or a non-positive
                        // id. The thrown message becomes part of the error label text.
                        if (JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null ||
                            JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null ||
                            JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0)
                        {
                            throw new Exception(Settings.Default.WC_MSG_DOC_NOT_AVAILABLE);
                        }
                    }
                    #endregion

                    #region DetailsVisible.Else
                    // The order of these AddHeader calls is the order in which the rows are
                    // listed.
                    if (documentHeadersVisible)
                    {
                        this.AddHeader(Settings.Default.WC_DEST, ct.Origen);
                        this.AddHeader(Settings.Default.WC_ORIG, ct.Destino);
                        this.AddHeader(Settings.Default.WC_SUBJECT, doc.Subject);
                        this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderCanalText"), ct.CanalString);
                        // The live date uses DateTime.ToString() with the current culture, not the
                        // WC_DATE format used for the placeholder date.
                        this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderDateText"), doc.CreatedOn.ToString());
                    }
                    #endregion

                    #region DocumentPropsGroupBox
                    if (documentPropertiesVisible)
                    {
                        // Each document property becomes one more header row, in the order the
                        // Properties collection enumerates them. If there are no properties, no
                        // rows are added.
                        foreach (var docProp in doc.Properties)
                        {
                            this.AddHeader(docProp.Key, docProp.Value);
                        }
                    }
                    #endregion
                }
                else
                {
                    // This path loads the passed document, not the contact's own document.
                    document.Load(false);
                    #region DesignMode.Else
                    // Here only the passed document's id is checked. A zero or negative id counts
                    // as not available.
                    if (!this.DesignMode && document.IdDocument <= 0) // Esto solo se puede usar si no estamos en tiempo de diseño
                    {
                        throw new Exception(Settings.Default.WC_MSG_DOC_NOT_AVAILABLE);
                    }
                    #endregion

                    #region DetailsVisible.Else
                    if (documentHeadersVisible)
                    {
                        this.AddHeader(Settings.Default.WC_DEST, ct.Origen);
                        this.AddHeader(Settings.Default.WC_ORIG, ct.Destino);
                        this.AddHeader(Settings.Default.WC_SUBJECT, document.Subject);
                        // This branch passes ct.Canal, while the other branches pass
                        // ct.CanalString. AddHeader(string, object) turns a null into an empty
                        // string.
                        this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderCanalText"), ct.Canal);
                        this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderDateText"), document.CreatedOn.ToString());
                    }
                    #endregion

                    #region DocumentPropsGroupBox
                    if (documentPropertiesVisible)
                    {
                        foreach (var docProp in document.Properties)
                        {
                            this.AddHeader(docProp.Key, docProp.Value);
                        }
                    }
                    #endregion
                }

                // This runs only when every row was added without an exception, so it clears any
                // error shown by an earlier call.
                this.ErrorLabel.Text = string.Empty;
                this.ErrorLabel.Visible = false;
            }
            // Gestionamos los errores de carga
            catch (Exception ex)
            {
                // Rows added before the exception stay in the list. The fallback rows below are
                // appended after them, not put in their place.
                this.ErrorLabel.Visible = true;
                // WC_MSG_LOAD_CONTROL receives the exception message as argument 0.
                this.ErrorLabel.Text = string.Format(Settings.Default.WC_MSG_LOAD_CONTROL, ex.Message);

                // Por si no hemos cargado los datos, utilizamos datos por defecto
                if (documentHeadersVisible)
                {
                    // The fallback repeats the header rows using the contact's data and the fixed
                    // placeholder date. The contact's own document subject is used even when a
                    // different document was passed in.
                    this.AddHeader(Settings.Default.WC_DEST, ct?.Origen);
                    this.AddHeader(Settings.Default.WC_ORIG, ct?.Destino);
                    this.AddHeader(Settings.Default.WC_SUBJECT, doc?.Subject);
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderCanalText"), ct?.CanalString);
                    var dt = new DateTime(2000, 1, 1, 0, 0, 0);
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_HeaderDateText"), string.Format(Settings.Default.WC_DATE, dt.ToShortDateString(), dt.ToShortTimeString()));
                }

                // The placeholder property rows stand in for properties that could not be read.
                if (documentPropertiesVisible)
                {
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_DocumentPropertiesGroupBox") + " 1", Localizer.GetString("ctrlBaseChat_HeaderProperty") + " 1");
                    this.AddHeader(Localizer.GetString("ctrlBaseChat_DocumentPropertiesGroupBox") + " 2", Localizer.GetString("ctrlBaseChat_HeaderProperty") + " 2");
                }
            }
        }

        /// <summary>
        /// Clears the headers.
        /// </summary>
        protected void ClearHeaders()
        {
            // Headers are only ever added, so callers must clear them before filling the list
            // again, or rows will repeat.
            this._mHeaders.Items.Clear();
        }

        /// <summary>
        /// Adds the header.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        protected void AddHeader(string key, string value)
        {
            // Headers are kept as an ordered list of pairs, so duplicate keys are allowed and each
            // one becomes its own row.
            this._mHeaders.Items.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        /// Adds the header.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        protected void AddHeader(string key, object value)
        {
            // Si no tiene valor aportamos el valor de cadena vacía.
            if (value == null)
                value = string.Empty;
            // A null value is stored as an empty string, so every row has a non-null value.
            this._mHeaders.Items.Add(new KeyValuePair<string, string>(key, value.ToString()));
        }
    }
}

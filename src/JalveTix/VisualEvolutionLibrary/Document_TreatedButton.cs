/*
 * Implements a button that flips the Tratado flag on the current transaction's initial contact.
 * The inherited Click event is hidden and ignores handlers. Page code instead subscribes to
 * PreClick, which OnClick raises before it toggles the flag. OnPreRender chooses the button's
 * state from that contact. With no contact, or a non-positive id, the button is disabled and shows
 * TextTreated. A treated contact shows TextUntreated, and any other contact shows TextTreated.
 * Both captions live in ViewState and fall back to English defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.VisualEvolutionLibrary.Properties;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Botón utilizado para marcar una gestión documental como tratada
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:Document_TreatedButton runat=server CssClass=\"btn document_TreatedButton\"></{0}:Document_TreatedButton>")]
    [global::System.ComponentModel.DisplayName("Mark document as treated/untreated (Button)")]
    [DefaultEvent("PreClick")]
    [Designer(typeof(JalveTix.VisualEvolutionLibrary.Document_TreatedButtonDesigner))]
    [ToolboxBitmap(typeof(Button))]
    [LocalizedDescription("ctlButtonToMarkDocumentAsTreatedUntreated")]
    public class Document_TreatedButton : Button
    {
        #region Otras Propiedades

        /// <summary>
        /// Key for the PreClick handlers in the control's Events list; it is an instance field, so
        /// each button stores its own handlers.
        /// </summary>
        protected readonly object _PreClick = new Object();

        #endregion

        #region Propiedades Heredadas

        /// <summary>
        /// Text is hidden from the property grid and redirects to TextTreated, so setting Text in
        /// markup sets the treated caption. The caption that actually renders is written to
        /// base.Text in OnPreRender.
        /// </summary>
        [Browsable(false)]
        new public string Text
        {
            get
            {
                return TextTreated;
            }
            set
            {
                TextTreated = value;
            }
        }

        [Category("Evolution")]
        [Localizable(true)]
        [DefaultValue("Mark as treated")]
        [LocalizedDescription("ctlTextIfDocumentCanBeMarkedAsTreated")]
        public string TextTreated
        {
            get
            {
                // When nothing is stored, the getter returns the same string as DefaultValue, so
                // an unchanged caption matches its default.
                if (ViewState["TextTreated"] == null)
                {
                    return "Mark as treated";
                }
                else
                {
                    return (string)ViewState["TextTreated"];
                }
            }
            set
            {
                // Blank captions are rejected only in design mode, with the configured message; at
                // run time an empty string is accepted. A null value passes the check in both
                // cases.
                if (this.DesignMode)
                {
                    if (value == string.Empty)
                        throw new Exception(Settings.Default.WC_MSG_NO_BLANK_VALUE);
                }
                ViewState["TextTreated"] = value;
            }
        }

        [Category("Evolution")]
        [Localizable(true)]
        [DefaultValue("Mark as untreated")]
        [LocalizedDescription("ctlTextIfDocumentCanBeMarkedAsUntreated")]
        public string TextUntreated
        {
            get
            {
                if (ViewState["TextUntreated"] == null)
                {
                    return "Mark as untreated";
                }
                else
                {
                    return (string)ViewState["TextUntreated"];
                }
            }
            set
            {
                if (this.DesignMode)
                {
                    if (value == string.Empty)
                        throw new Exception(Settings.Default.WC_MSG_NO_BLANK_VALUE);
                }
                ViewState["TextUntreated"] = value;
            }
        }


        [Browsable(false)]
        new public event EventHandler Click
        {
            // El evento Click no se debe exponer porque si se usara en la aplicación rompería
            // el funcionamiento del control (se debe evitar que la aplicación pueda añadir handlers a este evento).
            // El control se encarga de llamar a los métodos registrados para  el evento PreClick si los hubiera
            // y una vez que los procesa ejecuta los tratamientos de guardado de la gestión documental
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// Handlers are kept in the Events list under _PreClick and are read back by OnClick.
        /// </summary>
        [Category("Action")]
        [Description("Button_OnBeforeClick")]
        public event EventHandler PreClick
        {
            add
            {
                Events.AddHandler(_PreClick, value);
            }
            remove
            {
                Events.RemoveHandler(_PreClick, value);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // At design time the treated caption is copied into base.Text here, before the
            // attributes are written.
            if (this.DesignMode)
            {
                base.Text = TextTreated;
            }
            base.AddAttributesToRender(writer);
        }

        #endregion

        protected override void OnPreRender(EventArgs e)
        {
            // Transaccion comes from the statically imported Gestion class. An id of 0 or below
            // counts as no contact, just like a null contact.
            if (Transaccion.ContactoInicial == null || Transaccion.ContactoInicial.IdContacto <= 0)
            {
                this.Enabled = false;
                base.Text = TextTreated;
                // The tooltip explains why the button is disabled; the enabled branch leaves the
                // tooltip as it is.
                this.ToolTip = JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_TreatButton_Document_TreatedButton_NoContactLoaded");
            }
            else
            {
                this.Enabled = true;
                if (Transaccion.ContactoInicial.Tratado)
                {
                    base.Text = TextUntreated;
                }
                else
                {
                    base.Text = TextTreated;
                }
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Does not call base.OnClick. PreClick handlers run first and can act before the flag
        /// changes. An exception thrown by a handler is outside the try block and propagates.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            bool Tratado;

            EventHandler handler = (EventHandler)Events[_PreClick];
            if (handler != null) handler(this, e);

            try
            {
                // Computes the new value only for the trace. For example, an untreated contact
                // logs the prefix followed by "True", and then the flag itself is set to true.
                Tratado = !Transaccion.ContactoInicial.Tratado;
                JalveTix.EvolutionLibrary.Traces.Trace(JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_TreatButton_Document_TreatedButton_onClickPrevValTreated") + Tratado.ToString());
                Transaccion.ContactoInicial.Tratado = !Transaccion.ContactoInicial.Tratado;
            }
            catch (Exception ex)
            {
                // Covers failures such as a missing contact when the button is clicked; the error
                // is traced and then shown to the user, and the flag is left unchanged.
                JalveTix.EvolutionLibrary.Traces.Trace(ex);
                JalveTix.EvolutionLibrary.Message.ShowError(ex);
            }
        }
    }
}

/*
 * Provides a button that switches the "tratado" flag of Transaccion.ContactoInicial, together with
 * its design-time support. Before each render the button sets its own label and enabled state from
 * that contact. A click first raises PreClick and then inverts the flag.
 * Documento_TreatedButtonDesigner exposes TextoTratado and TextoNoTratado in a smart-tag panel
 * through Documento_TreatedButtonActions. The resource strings VS_TEXTO_TRATADO and
 * VS_TEXTO_NO_TRATADO act at once as ViewState keys, action-item member names and descriptor
 * lookup names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

using JalveTix.EvolutionLibrary;
using static JalveTix.EvolutionLibrary.Gestion;
using JalveTix.VisualEvolutionLibrary.Properties;
using System.Web.UI.WebControls.Expressions;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    ///	Representa un control de tipo <see cref="Button"></see> que marca el documento como tratado o no tratado y desencadena un evento previo a la acción del propio control.
    /// </summary>
    [ToolboxData("<{0}:Documento_TreatedButton runat=server></{0}:Documento_TreatedButton>")]
    [Designer(typeof(Documento_TreatedButtonDesigner))]
    [DefaultEvent("PreClick")]
    [ToolboxBitmap(typeof(Button))]
    [DefaultProperty("Text")]
    [DisplayName("Marcar documento como tratado/no tratado (Button)")]
    public class Documento_TreatedButton : Button
    {
        #region Miembros protegidos
        /// <summary>
        /// Private key object that identifies PreClick handlers in the control's Events list; a new
        /// instance per control keeps the handler lists of separate buttons apart.
        /// </summary>
        protected readonly object _PreClick = new object();
        #endregion

        #region Constructores
        public Documento_TreatedButton()
        {

        }
        #endregion

        #region Propiedades

        /// <summary>
        /// Hides Button.Text from the property grid and maps it to TextoTratado. The text actually
        /// rendered is base.Text, which OnPreRender and AddAttributesToRender assign.
        /// </summary>
        [Browsable(false)]
        public string Text
        {
            get
            {
                return this.TextoTratado;
            }
            set
            {
                this.TextoTratado = value;
            }
        }

        [Category("Evolution"),
        Localizable(true),
        Description("Texto correspondiente al botón cuando el documento puede marcarse como tratado."),
        DefaultValue("Marcar como tratado")]
        public string TextoTratado
        {
            get
            {
                // With no ViewState entry, for example after setting null, the getter falls back
                // to "Marcar como tratado", matching the DefaultValue attribute.
                if (this.ViewState[Properties.Resources.VS_TEXTO_TRATADO] == null)
                {
                    return "Marcar como tratado";
                }
                else
                {
                    return ((string)ViewState[Properties.Resources.VS_TEXTO_TRATADO]);
                }
            }
            set
            {
                // An empty string is rejected only in design mode; at run time "" is stored and
                // the button renders blank. Null is accepted anyway and brings back the default
                // text.
                if (((this.DesignMode)
                            && (value == String.Empty)))
                {
                    throw new Exception(Settings.Default.WC_MSG_NO_BLANK_VALUE);
                }
                this.ViewState[Properties.Resources.VS_TEXTO_TRATADO] = value;
            }
        }

        [Category("Evolution"),
        Localizable(true),
        Description("Texto correspondiente al botón cuando el documento puede marcarse como no tratado."),
        DefaultValue("Marcar como no tratado")]
        public string TextoNoTratado
        {
            get
            {
                if (this.ViewState[Properties.Resources.VS_TEXTO_NO_TRATADO] == null)
                {
                    return "Marcar como no tratado";
                }
                else
                {
                    return ((string)ViewState[Properties.Resources.VS_TEXTO_NO_TRATADO]);
                }
            }
            set
            {
                // Same rule as TextoTratado: blank is refused only while DesignMode is true.
                if (((this.DesignMode)
                            && (value == String.Empty)))
                {
                    throw new Exception(Settings.Default.WC_MSG_NO_BLANK_VALUE);
                }
                this.ViewState[Properties.Resources.VS_TEXTO_NO_TRATADO] = value;
            }
        }

        #endregion
        #region Eventos Públicos
        // Se oculta el evento Click en el diseñador
        [Browsable(false)]
        public new event EventHandler Click
        {
            // Empty accessors discard every Click subscription. OnClick also does not call
            // base.OnClick, so PreClick is the only event this button raises.
            add
            {
            }
            remove
            {
            }
        }

        [Description("Button_OnBeforeClick"),
		Category("Action")]
        public event EventHandler PreClick
        {
            add
            {
                // Handlers are kept in the control's EventHandlerList under _PreClick, and OnClick
                // reads them back with the same key.
                this.Events.AddHandler(this._PreClick, value);
            }
            remove
            {
                this.Events.RemoveHandler(this._PreClick, value);
            }
        }
        #endregion
        #region Métodos Protegidos
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // In design mode the button always shows TextoTratado, so the design surface previews
            // the "mark as treated" label whatever the contact's state.
            if (DesignMode)
            {
                base.Text = TextoTratado;
            }
            base.AddAttributesToRender(writer);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // With no initial contact, or an IdContacto of 0 or less, the button is disabled,
            // shows TextoTratado, and explains why through the tooltip resource.
            if (Transaccion.ContactoInicial == null || Transaccion.ContactoInicial.IdContacto <= 0)
            {
                Enabled = false;

                base.Text = this.TextoTratado;
                this.ToolTip =Properties.Resources.TREATED_TOOLTIP_EMAIL_FAIL;
            }
            else
            {
                this.Enabled = true;

                // The label offers the opposite of the current state: a contact with Tratado true
                // shows TextoNoTratado, and any other value shows TextoTratado.
                if (Transaccion.ContactoInicial.Tratado == true)
                base.Text = this.TextoNoTratado;
                else
                    base.Text = this.TextoTratado;
            }

            base.OnPreRender(e);

        }


        protected override void OnClick(EventArgs e)
        {
            // PreClick subscribers run before the flag is changed, so they see the old Tratado
            // value.
            EventHandler Handler = (EventHandler)Events[_PreClick];
            if (Handler != null)
            {
                Handler(this, e);
            }

            try
            {
                // The flag is inverted, not set to a fixed value. If Tratado is false, the trace
                // shows "True" and the contact becomes treated; the next OnPreRender then shows
                // TextoNoTratado.
                Boolean val = !Transaccion.ContactoInicial.Tratado;
                Traces.Trace("Nuevo Tratado para el documento: " + val);
                Transaccion.ContactoInicial.Tratado = !Transaccion.ContactoInicial.Tratado;
            }
            catch (Exception ex)
            {
                // If ContactoInicial is null, the dereference above throws. The exception is
                // traced and shown to the user instead of propagating out of the postback.
                Traces.Trace(ex);
                Message.ShowError(ex);
            }


        }
        #endregion
    }


    #region Clases auxiliares

    /// <summary>
    /// Smart-tag panel for Documento_TreatedButton that edits its two label texts.
    /// </summary>
    public class Documento_TreatedButtonActions : DesignerActionList
    {
        #region Miembros privados
        private Documento_TreatedButton _thisButton = null;
        #endregion

        #region Constructor
        public Documento_TreatedButtonActions(Documento_TreatedButton component)
            : base(component)
        {
            this._thisButton = component;
        }
        #endregion

        #region Miembros públicos
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection c = new DesignerActionItemCollection();

            // The header and both property items use the same category resource, so they form one
            // group in the panel.
            c.Add(new DesignerActionHeaderItem(Properties.Resources.DAI_TRATADO_HI_EMAIL,
                                                Properties.Resources.DAI_TRATADO_CATEGORIA_ESPECGENERALES));

            // Creamos todas las propiedades que queremos establecer en el diseñador

            c.Add(new DesignerActionPropertyItem(Properties.Resources.VS_TEXTO_TRATADO,
                                                Properties.Resources.VS_TEXTO_TRATADO,
                                                Properties.Resources.DAI_TRATADO_CATEGORIA_ESPECGENERALES,
                                                Properties.Resources.DAI_TRATADO_TOOLTIP_TEXTOTRATADO));

            // The member name must name a property of this action list, and GetProperty looks up
            // the same string on the button. The resource value therefore has to equal
            // TextoNoTratado for both the panel and the setter to work.
            c.Add(new DesignerActionPropertyItem(Properties.Resources.VS_TEXTO_NO_TRATADO,
                                                Properties.Resources.VS_TEXTO_NO_TRATADO,
                                                Properties.Resources.DAI_TRATADO_CATEGORIA_ESPECGENERALES,
                                                Properties.Resources.DAI_TRATADO_TOOLTIP_TEXTONOTRATADO));


            return c;
        }

        #endregion

        #region Propiedades


        ///	Cadena que se mostrará en el botón cuando el documento pueda marcarse como tratado.

        public string TextoTratado
        {
            get
            {
                return this._thisButton.TextoTratado;
            }
            set
            {
                // Writing through the descriptor sends the change into the button's own setter, so
                // an empty string raises the design-mode exception there.
                GetProperty(Properties.Resources.VS_TEXTO_TRATADO).SetValue(this._thisButton, value);
            }
        }


        /// <summary>	Cadena que se mostrará en el botón cuando el documento pueda marcarse como no tratado.
        /// </summary>
        public string TextoNoTratado
        {
            get
            {
                return this._thisButton.TextoNoTratado;
            }
            set
            {
                GetProperty(Properties.Resources.VS_TEXTO_NO_TRATADO).SetValue(this._thisButton, value);
            }
        }


        #endregion

        #region Métodos Privados
        /// <summary>
		///	Busca y devuelve la propiedad <see cref="PropertyDescriptor" /> coincidente en la colección de propiedades.
		/// </summary>
		private PropertyDescriptor GetProperty(String propertyName)
        {
            // The name comes from a resource, so a resource value that does not match a button
            // property makes the lookup return null and leads to the ArgumentException below.
            PropertyDescriptor property = TypeDescriptor.GetProperties(this._thisButton)[propertyName];

            if (property != null)
            {
                return property;
            }

            throw new ArgumentException(Settings.Default.WC_MSG_PROP_NOT_FOUND, propertyName);
        }

        #endregion
    }

    /// <summary>
    /// Button designer that adds Documento_TreatedButtonActions to the inherited smart-tag lists.
    /// </summary>
    public class Documento_TreatedButtonDesigner : ButtonDesigner
    {
        private DesignerActionListCollection actionLists;

        #region Overrides

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built lazily once and cached; the base lists come first and the custom panel
                // last.
                if (this.actionLists == null)
                {
                    this.actionLists = new DesignerActionListCollection();
                    this.actionLists.AddRange(base.ActionLists);
                    // The cast assumes the designed component is a Documento_TreatedButton, which
                    // the Designer attribute on that class ensures when the designer is attached
                    // through it.
                    Documento_TreatedButton c = (Documento_TreatedButton)this.Component;
                    this.actionLists.Add(new Documento_TreatedButtonActions(c));
                }
                return this.actionLists;
            }
        }

        #endregion
    }

    #endregion
}

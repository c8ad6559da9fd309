using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Design.WebControls;
using System.Windows.Forms.Design;
using System.Diagnostics;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Wrapper de botón final de gestion.
    /// </summary>
    [
        System.ComponentModel.DisplayName("Final (Button)"),
        LocalizedDescriptionAttribute("ctlFinal_Button_Desc"),
        DefaultEvent("PreClick"),
        ToolboxData("<{0}:Final_Button runat=server></{0}:Final_Button>"),
        DefaultProperty("idFinal"),
        Designer(typeof(Final_ButtonDesigner)), ToolboxBitmap(typeof(Button))
    ]
    public class Final_Button : System.Web.UI.WebControls.Button
    {
        #region Eventos

        /// <summary>
        /// Key under which PreClick handlers are stored in the control's Events list, so they stay
        /// apart from the base Click handlers.
        /// </summary>
        private static readonly object EVENTO_PREVIO = new object();

        /// <summary>
        /// Sólo para poder ocultar el evento original.
        /// </summary>
        [Browsable(false)]
        new public event EventHandler Click
        {
            // Handlers attached to Click are dropped without being stored, so page code can only
            // run before the close through PreClick.
            add
            { }

            // Nothing is ever stored for Click, so there is nothing to remove.
            remove
            { }
        }

        /// <summary>
        /// Evento que se ejecutará previo al cierre de gestión.
        /// </summary>
        [Category("Action")]
        [Description("Se ejecuta de forma previa a finalizar gestión.")]
        public event EventHandler PreClick
        {
            add
            {
                // Handlers run in the order they were added, all before the work item is closed.
                this.Events.AddHandler(EVENTO_PREVIO, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENTO_PREVIO, value);
            }
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Id de Final asignado a este botón.
        /// </summary>
        [
          DefaultValue(""),
          Bindable(true),
          Category("Evolution"),
          Localizable(true),
          LocalizedDescriptionAttribute("ctlFinal_Button_idFinal_Desc")
              ]
        public string idFinal
        {
            get { return (string)ViewState["idFinal"]; }
            set
            {
                ///Valida que el id de Final sea un valor numérico.
                try
                {
                    // An empty string is stored without the numeric check, so the property can be
                    // cleared.
                    if (value != string.Empty)
                    {
                        // Only used to check the value: a non-numeric or out-of-range string
                        // throws before ViewState is written, and the previous value is kept.
                        int.Parse(value);
                    }
                    this.ViewState["idFinal"] = value;
                }
                catch
                {
                    // On a rejected value a Windows Forms message box is shown and no exception
                    // reaches the caller.
                    System.Windows.Forms.MessageBox.Show(JalveTix.VisualEvolutionLibrary.Properties.Settings.Default.WC_MSG_NUMERIC_VALUE);
                }
                
            }
        }

        #endregion

        #region Eventos privados

        /// <summary>
        /// Ejecutará todos los eventos previos, y al final, ejecutará el cierre de gestión.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // The trace entry is written before any PreClick handler runs, so it is recorded even
            // if a handler throws.
            JalveTix.EvolutionLibrary.Traces.Trace(this.ID + " (" + this.GetType().Name + ") ");

            /// Ejecutamos previos sobreescritos globalmente.
            EventHandler handler = (EventHandler)Events[EVENTO_PREVIO];
            // With no PreClick subscribers the work item is still closed.
            if (handler != null)
                handler(this, e);

            /// Finalizamos gestión.
            FinalizarGestion(this, e);

        }
        
        /// <summary>
        /// Ejecutará el cierre de gestión.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void FinalizarGestion(object o, EventArgs e)
        {
            // The stored string is converted to int at the moment of closing; an unset or cleared
            // (empty) idFinal closes with outcome 0.
            JalveTix.EvolutionLibrary.Gestion.FinalGestion(string.IsNullOrEmpty(idFinal) ? 0 : Convert.ToInt32(idFinal), null, null, null);

        }

        #endregion
    }

    /// <summary>
    /// Panel de tareas inteligente que aparecerá por defecto en IDE al poner
    /// el control en la página.
    /// </summary>
    public class Final_ButtonActions : DesignerActionList
    {
        #region Declaraciones

        /// <summary>
        /// The control being edited; every property read and write on this panel goes to it.
        /// </summary>
        private Final_Button ctlInner;

        #endregion

        #region Constructores

        public Final_ButtonActions(Final_Button ctlInner)
            : base(ctlInner)
        {
            this.ctlInner = ctlInner;
        }

        #endregion

        #region Propiedades

        public string idFinal
        {
            get { return ctlInner.idFinal; }
            // Writes go through the property descriptor so the designer sees the change and can
            // undo it, and the idFinal check still runs.
            set { GetProperty("idFinal").SetValue(ctlInner, value); }
        }

        public string Text
        {
            get { return ctlInner.Text; }
            // Same descriptor path as idFinal.
            set { GetProperty("Text").SetValue(ctlInner, value); }
        }

        #endregion


        #region Metodos

        /// <summary>
        /// Devolverá el panel de tareas para mostrar en el IDE.
        /// </summary>
        /// <returns></returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection coleccion = new DesignerActionItemCollection();

            coleccion.Add(new DesignerActionHeaderItem(
                JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("property_category_inline_configurator")));

            // The name passed here must match the public property idFinal on this class, or the
            // panel cannot bind it.
            coleccion.Add(new DesignerActionPropertyItem(
                "idFinal",
                "idFinal",
                "Control props",
                JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("ctlFinal_Button_idFinal_Desc")));

            // Both items share the "Control props" category, so they are grouped under the header
            // above.
            coleccion.Add(new DesignerActionPropertyItem
                ("Text",
                JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("property_text"),
                "Control props",
                JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("property_text_description")));

            return coleccion;
        }

        private PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor property =
                TypeDescriptor.GetProperties(ctlInner)[propertyName];
            // Guards against a misspelled property name passed by a setter on this class.
            if (property == null)
                throw new ArgumentException("Matching property not found",
                    propertyName);
            else
                return property;
        }
        #endregion
    }

    /// <summary>
    /// Diseñador de operaciones visuales que proporciona el control inteligente.
    /// </summary>
    public class Final_ButtonDesigner : ButtonDesigner
    {
        #region Declaraciones

        private DesignerActionListCollection actionCollection;

        #endregion

        #region Propiedades

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once on first request and reused after that, so the same action list
                // instance is returned every time.
                if (actionCollection == null)
                {
                    actionCollection = new DesignerActionListCollection();

                    // Component is the control this designer is attached to; the cast holds
                    // because of the Designer attribute on Final_Button.
                    Final_Button ctlInner = (Final_Button)Component;

                    actionCollection.Add(new Final_ButtonActions(ctlInner));
                }
                return actionCollection;
            }
        }

        #endregion
    }
}

/*
 * Defines a Button whose click runs BeforeClick subscribers and then passes the integer stored in
 * callDispositionCode to Gestion.FinalGestion. The inherited Click event is hidden behind empty
 * accessors, and OnClick does not call the base implementation, so a click runs BeforeClick and
 * then CloseTransaction. A designer class lazily builds a smart-tag action list that edits
 * callDispositionCode and Text through property descriptors, and it gives the toolbox CSS class to
 * controls that have none. BoolResult is a separate holder for one boolean.
 */
using JalveTix.EvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.I18n;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    public class BoolResult
    {
        public bool Value { get; set; }
    }

    /// <summary>
    /// Botón para ejecutar acciones.
    /// </summary>
    [DefaultProperty("callDispositionCode")]
    [ToolboxData("<{0}:CallDisposition_Button runat=server CssClass=\"btn btn_callDisposition_Button\"></{0}:CallDisposition_Button>")]
    [ToolboxBitmap(typeof(Button))]
    [DefaultEvent("BeforeClick")]

    [DisplayName("CallDisposition (Button)")]
    [LocalizedDescription("ctlCallDisposition_Button_Desc")]
    [Designer(typeof(CallDisposition_ButtonDesigner))]
    public class CallDisposition_Button : Button
    {
        #region Eventos
            /// <summary>
            /// Key under which BeforeClick handlers are stored in the Events list.
            /// </summary>
            private static readonly object BeforeClickKey = new object();

            /// <summary>
            /// Handlers attached through this declaration are discarded, and because OnClick below
            /// does not call base.OnClick, the inherited Click is not raised either; BeforeClick
            /// takes its place.
            /// </summary>
            [Browsable(false)]
            new public event EventHandler Click { add { } remove { } }

            [Category("Action")]
            [LocalizedDescription("ctlCallDisposition_Button_BeforeClick")]
            public event EventHandler BeforeClick { add { this.Events.AddHandler(BeforeClickKey, value); } remove { this.Events.RemoveHandler(BeforeClickKey, value); } }
        #endregion

        [Category("Evolution"), DefaultValue("")]
        [Localizable(true)]
        [Bindable(true)]
        [LocalizedDescription("ctlCallDisposition_Button_idFinal_Desc")]
        public string callDispositionCode
        {
            // Stored in ViewState so the code survives postbacks; when unset it reads as null.
            get { return (string)ViewState["callDispositionCode"]; }
            set { ViewState["callDispositionCode"] = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            Traces.Trace(this.ID + " Overwritten " + this.GetType().Name + " create first handlers events.");

            //Override OnClick para meter primero los eventos del FrameworkEvoutions.
            EventHandler handler = (EventHandler)this.Events[BeforeClickKey];
            // BeforeClick handlers run first, so they act before the disposition is sent; an
            // exception thrown by one of them stops CloseTransaction from running.
            if (handler != null)
                handler(this, e);

            CloseTransaction(this, e);
        }
        public void CloseTransaction(object o, System.EventArgs e)
        {
            // int.Parse throws ArgumentNullException when no code is set and FormatException for
            // text that is not a number, so FinalGestion is only reached with a valid integer,
            // e.g. "12" gives 12.
            int idFinal = int.Parse(callDispositionCode);
            JalveTix.EvolutionLibrary.Gestion.FinalGestion(idFinal, null, null);
        }
    }

    /// <summary>
    /// Lista de acciones (Tareas inteligentes) para el botón CTI
    /// </summary>
    public class CallDisposition_ButtonActions : DesignerActionList
    {
        private CallDisposition_Button _component;

        public CallDisposition_ButtonActions(CallDisposition_Button ctlInner)
            : base(ctlInner)
        {
            this._component = ctlInner;
        }

        public string callDispositionCode
        {
            get { return _component.callDispositionCode; }
            // Setting through the property descriptor lets the designer record the change, rather
            // than assigning the property directly.
            set { GetProperty("callDispositionCode").SetValue(_component, value); }
        }

        public string Text
        {
            get { return _component.Text; }
            set { GetProperty("Text").SetValue(_component, value); }
        }

        /// <summary>
        /// Builds one header and two property items, both grouped under the "CallDisposition Codes"
        /// category.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            items.Add(new DesignerActionHeaderItem(Localizer.GetString("ctlCallDisposition_CallDisposition_Button_Text")));
            items.Add(new DesignerActionPropertyItem("callDispositionCode", Localizer.GetString("ctlCallDisposition_CallDisposition_Button_callDispositionCode"), "CallDisposition Codes", Localizer.GetString("ctlCallDisposition_CallDisposition_Button_callDispositionCode_Tooltip")));
            items.Add(new DesignerActionPropertyItem("Text", Localizer.GetString("ctlCallDisposition_CallDisposition_Button_Text"), "CallDisposition Codes", Localizer.GetString("ctlCallDisposition_CallDisposition_Button_Text_Tooltip")));

            return items;
        }

        private PropertyDescriptor GetProperty(string propertyName)
        {
            // Throws ArgumentException when the component has no property with that name.
            PropertyDescriptor prop = (TypeDescriptor.GetProperties(_component))[propertyName];
            if (prop != null) return prop;
            else throw new ArgumentException("Property not found.", propertyName);
        }
    }

    /// <summary>
    /// Clase que registra las acciones
    /// </summary>
    public class CallDisposition_ButtonDesigner : ButtonDesigner
    {
        private DesignerActionListCollection _designerActionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once per designer and cached, so the CSS class check below runs only on
                // the first request.
                if (_designerActionLists == null)
                {
                    _designerActionLists = new DesignerActionListCollection();
                    var component = (CallDisposition_Button)Component;
                    // A control with no CSS class gets the toolbox markup's class the first time
                    // the action lists are built, through its property so the designer records it.
                    if (component.CssClass.Length == 0)
                        TypeDescriptor.GetProperties(component)["CssClass"].SetValue(component, "btn btn_callDisposition_Button");
                    _designerActionLists.Add(new CallDisposition_ButtonActions(component));
                }
                return _designerActionLists;
            }
        }
    }
}

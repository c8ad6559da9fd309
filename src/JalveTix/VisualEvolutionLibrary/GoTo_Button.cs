using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;
using System.Drawing.Design;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Control que redirige a una página hacia una página especificada por
    /// la propiedad Destination.
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    [ToolboxData("<{0}:GoTo_Button runat=server CssClass=\"btn\"></{0}:GoTo_Button>")]
    [DefaultProperty("Text")]
    [DefaultEvent("BeforeClick")]
    [System.ComponentModel.DisplayName("GoTo (Button)")]
    [LocalizedDescription("ctlGotoButton_Desc")]
    [Designer(typeof(GoTo_ButtonDesigner))]

    public class GoTo_Button : Button
    {
        /// <summary>
        /// Per-instance key under which BeforeClick handlers are stored in the Events list.
        /// </summary>
        protected readonly object _BeforeClick = new object();
        /// <summary>
        /// Constructor de clase.
        /// </summary>
        public GoTo_Button()
        {
            // Por defecto, el texto del control es igual a Ir a...
            this.Text = Localizer.GetString(I18N_Keys.BUTTON_IRA);
        }
        [Browsable(false)]
        public new event EventHandler Click
        {
            // The Click accessors drop every handler, so subscribers must use BeforeClick instead.
            add { }
            remove { }
        }
        /// <summary>
        /// Evento del Click del botón de redirección.
        /// </summary>
        [Category("Action")]
        [Description("Button_OnBeforeClick")]
        public event EventHandler BeforeClick
        {
            add { Events.AddHandler(_BeforeClick, value); }
            remove { Events.RemoveHandler(_BeforeClick, value); }
        }
        /// <summary>
        /// Propiedad para selecionar una página destino del botón.
        /// </summary>
        [Category("Evolution")]
        [UrlProperty]       
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]

        [LocalizedDescription("ctlGotoButton_Destination")]
        [DefaultValue("")]
        [Localizable(true)]
        public string Destination
        {
            get { return (ViewState["Destination"] == null ? string.Empty : (string)ViewState["Destination"]); }
            set { ViewState["Destination"] = value; }
        }
        public override string ID
        {
            // Only the setter is overridden; reads go through to the base getter.
            set { base.ID = value; }
        }
        #region Métodos
        /// <summary>
        /// Evento onClick. Lanza la redirección a la página deseada.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Handlers run before the redirect, because Response.Redirect ends the response by
            // default and anything placed after it would not run.
            EventHandler handler = (EventHandler)Events[_BeforeClick];

            if (handler != null)
                handler(this, e);

            GoTo();

        }
        /// <summary>
        /// Virtual so a derived button can change how or where the redirect happens.
        /// </summary>
        protected virtual void GoTo()
        {
            // No hacemos nada si el destino está en blanco.
            if (Destination == string.Empty)
                return;

            // Redirige la página especificada por la propiedad Destination.
            Page.Response.Redirect(Destination);
        }
        #endregion
    }

    #region Designer
    public class GoTo_ButtonActions : DesignerActionList
    {
        private GoTo_Button _control;
        public GoTo_ButtonActions(GoTo_Button component) : base(component)
        {
            // Building the action list in the designer gives a control with no CssClass the
            // "btn btn-primary" class, through its property so the designer records it.
            if (component.CssClass.Length == 0)
                TypeDescriptor.GetProperties(component)["CssClass"].SetValue(component, "btn btn-primary");
            _control = component;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The untranslated key ADV_PROPERTIES is used as the category name; it groups the two
            // property items below under this header.
            items.Add(new DesignerActionHeaderItem(Localizer.GetString(I18N_Keys.HEADER_CONTROLCONFIGURATION), I18N_Keys.ADV_PROPERTIES));
            items.Add(new DesignerActionPropertyItem("Destination", "Destination", I18N_Keys.ADV_PROPERTIES, Localizer.GetString(I18N_Keys.CONTROLPROPERTY_DESC_GOTOBUTTON_DESTINATION)));
            items.Add(new DesignerActionPropertyItem("Text", "Text", I18N_Keys.ADV_PROPERTIES, Localizer.GetString(I18N_Keys.CONTROLPROPERTY_TEXT)));
            return items;
        }
        public string Text
        {
            get { return _control.Text; }
            set
            {
                // Goes through the PropertyDescriptor so the designer records the change and keeps
                // it in the markup.
                PropertyDescriptor prop = GetProperty("Text");
                prop.SetValue(_control, value);
            }
        }
        [Editor(typeof(FilterUrlEditor), typeof(UITypeEditor))]
        [UrlProperty()]
        public string Destination
        {
            get { return _control.Destination; }
            set
            {
                PropertyDescriptor prop = GetProperty("Destination");
                prop.SetValue(_control, value);
            }
        }
        /// <summary>
        /// Throws ArgumentException when the named property is missing from the control.
        /// </summary>
        private PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(_control)[propertyName];
            if (property == null)
                throw new ArgumentException("Matching property not found.", propertyName);
            else
                return property;
        }
    }

    public class GoTo_ButtonDesigner : ButtonDesigner
    {
        DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (null == _actionLists)
                {
                    _actionLists = new DesignerActionListCollection();
                    // The base button actions are kept, and the Destination and Text items are
                    // added after them.
                    _actionLists.AddRange(base.ActionLists);

                    // Create a new DesignerActionList based upon the class
                    // defined above
                    GoTo_Button ctlInner = (GoTo_Button)this.Component;
                    this._actionLists.Add(new GoTo_ButtonActions(ctlInner));
                }
                return _actionLists;
            }
        }

    }
    #endregion
}

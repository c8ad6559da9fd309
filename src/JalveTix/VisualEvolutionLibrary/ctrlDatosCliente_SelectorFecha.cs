/*
 * A web control edits a date field of the customer data by wrapping one SelectorFecha. It forwards
 * text, CSS classes, date format and validation group to that picker and hands it to the base
 * class as the control that holds the value. At design time, the designer builds its smart-tag
 * lists once. It adds an action list that edits FormatoFecha through its property descriptor.
 */
using JalveTix.VisualEvolutionLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    #region Control

    /// <summary>
    /// Control para editar un campo Fecha de los datos del cliente.
    /// </summary>
    [DefaultProperty("Clave")]
    [ToolboxData("<{0}:DatosCliente_SelectorFecha runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_SelectorFecha>")]
    [Designer(typeof(DatosCliente_SelectorFechaDesigner))]
    [ValidationProperty("TextValue")]
    [System.Drawing.ToolboxBitmap(typeof(System.Web.UI.WebControls.Calendar))] 
    [DisplayName("DatosCliente (SelectorFecha)")]
    public class DatosCliente_SelectorFecha : ControlEditableDatosCliente
    {
        /// <summary>
        /// The only date picker, created with the control. The properties below read and write it
        /// directly, so their values live in this child and not in fields of this class.
        /// </summary>
        SelectorFecha datePicker = new SelectorFecha { ID = "datePicker" };

        #region Implementación de propiedades de interés de SelectorFecha.
        /// <summary>
        /// Devuelve el WebControl
        /// </summary>
        protected override WebControl wcValue
        {
            // The base class gets the date picker here as the control holding the value.
            get
            {
                return datePicker;
            }
        }

        [Browsable(false)]
        [Description("Texto asociado al valor del control.")]
        public override String TextValue
        {
            // ValidationProperty names TextValue, so validators read the date picker's text
            // through this getter.
            get { return datePicker.Text; }
            set { datePicker.Text = value; }
        }
        [Browsable(false), DefaultValue("datePickerImage")]
        public string ImageCssClass
        {
            get
            {
                // A null or empty class on the date picker falls back to "datePickerImage", which
                // matches DefaultValue, so the designer treats the fallback as the default.
                // Setting an empty string brings the fallback back.
                if (string.IsNullOrEmpty(datePicker.ImageCssClass))
                    return "datePickerImage";
                else
                    return datePicker.ImageCssClass;
            }
            set { datePicker.ImageCssClass = value; }
        }

        [Browsable(false), DefaultValue("datePickerTextBox")]
        public string TextBoxCssClass
        {
            get
            {
                // Same fallback rule as ImageCssClass, with "datePickerTextBox".
                if (string.IsNullOrEmpty(datePicker.TextBoxCssClass))
                    return "datePickerTextBox";
                else
                    return datePicker.TextBoxCssClass;
            }
            set { datePicker.TextBoxCssClass = value; }
        }

        /// <summary>
        /// DefaultValue only tells the designer which value counts as default. The value in effect
        /// comes from the date picker's own FormatoFecha.
        /// </summary>
        [Localizable(true)]
        [Category("Evolution")]
        [DisplayName("Formato de fecha")]
        [DefaultValue("%d/%m/%Y")]
        public String FormatoFecha
        {
            get { return datePicker.FormatoFecha; }
            set { datePicker.FormatoFecha = value; }
        }

        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        [DefaultValue("")]
        public virtual string ValidationGroup
        {
            get { return datePicker.ValidationGroup; }
            set { datePicker.ValidationGroup = value; }
        }

        #endregion
        /// <summary>
        /// Se llama para que el control cree sus hijos.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }

    #endregion

    #region Acciones de Diseñador

    // Es una lista de elementos que aparecen en el menú que se muestra al pinchar el icono inteligente del 
    // control en el diseñador.
    public class DatosCliente_SelectorFechaActions : DesignerActionList
    {
        /// <summary>
        /// Control that the smart-tag items edit and that FormatoFecha below reads from.
        /// </summary>
        DatosCliente_SelectorFecha control;
        // Constructor
        public DatosCliente_SelectorFechaActions(DatosCliente_SelectorFecha component)
            : base(component)
        {
            control = component;
        }

        // GetSortedActionItems overrides virtual function in base class. This function returns
        // Unsorted collection of all DesignerActionItems that are stored in the ActionList
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Items come back in the order added: the header first, then the FormatoFecha item
            // under it. That item binds by name to the FormatoFecha property of this class.
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            string category = "ctlDatosCliente_SelectorFecha_Acciones_Apariencia"; // DesignerCategory
            string description;                 // ShortCut descr
            // Add elements to the collection.

            // Create HeaderActionItem
            items.Add(new DesignerActionHeaderItem(category));

            description = "ctlDatosCliente_SelectorFecha_FormatoFecha_Desc";

            items.Add(new DesignerActionPropertyItem("FormatoFecha",
                                "ctlDatosCliente_SelectorFecha_FormatoFecha",
                                category,
                                description));            

            return items;
        }

        // Helper method to get to a property.
        private PropertyDescriptor GetProperty(string propertyName)
        {
            // The property is looked up on the control itself through TypeDescriptor. An unknown
            // name throws ArgumentException, with the name as the parameter.
            PropertyDescriptor property = TypeDescriptor.GetProperties(control)[propertyName];
            if (property == null)
            {
                throw new ArgumentException("err_ctrlDatosCliente_PropertyNotFound", propertyName);
            }
            return property;
        }
        // Properties 
        public string FormatoFecha
        {
            get { return control.FormatoFecha; }
            // Writing through the PropertyDescriptor, instead of assigning control.FormatoFecha,
            // sends the edit through the designer's change notifications, so undo and
            // serialization register it.
            set { GetProperty("FormatoFecha").SetValue(control, value); }
        }
    }
    #endregion

    #region Diseñador
    /// <summary>
    /// Designer del control.
    /// </summary>
    public class DatosCliente_SelectorFechaDesigner : ControlDatosClienteDesigner
    {
        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built on first access and cached, so later reads return the
                // same object. Base lists go first, then this control's own actions.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();

                    actionLists.AddRange(base.ActionLists);

                    // create our own list
                    DatosCliente_SelectorFecha control = (DatosCliente_SelectorFecha)this.Component;

                    actionLists.Add(new DatosCliente_SelectorFechaActions(control));
                }
                return actionLists;
            }
        }
    }
    #endregion
}

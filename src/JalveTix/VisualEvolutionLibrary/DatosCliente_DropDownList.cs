/*
 * A form field that edits one Cliente attribute with an inner drop-down list, built on the
 * editable field base class. Markup content inside the tag is parsed into Items, which is the
 * inner list's own item collection, and the selection properties all read the inner list. The
 * view-state methods pack the base state and the item collection's state into a two-slot array and
 * unpack it in the same order. They do this both as protected overrides and as explicit
 * IStateManager members. A designer adds an Edit Items smart-tag task.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;
using System.Data.SqlClient;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.Base;
namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// ParseChildren(true, "Items") makes the list items written between the field's tags fill the
    /// Items property.
    /// </summary>
    [ParseChildren(true, "Items")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.DropDownList))]
    [ValidationProperty("TextValue")]
    [DefaultProperty("AtributoCliente")]
    [ToolboxData("<{0}:DatosCliente_DropDownList runat=server width=\"100%\" LabelStyle-Font-Bold=\"True\"></{0}:DatosCliente_DropDownList>")]
    [Designer(typeof(DatosCliente_DropDownListDesigner))]
    [DisplayName("DatosCliente (DropDownList)")]
    public class DatosCliente_DropDownList : ControlEditableDatosCliente, IStateManager
    {

        #region Variables Locales
        /// <summary>
        /// Holds the items and the selection; every list property of this field reads or writes it.
        /// </summary>
        private DropDownList ctlDrpDwnLst = new DropDownList() { ID = "ctlDrpDwnLst" };

        #endregion

        #region Constructor
        public DatosCliente_DropDownList()
        {
            
        }
        #endregion

        #region Propiedades
        protected override WebControl wcValue
        {
            get
            {
                return this.ctlDrpDwnLst;
            }
        }
        /// <summary>
        /// Texto asociado al valor del control.
        /// </summary>
        [Description("Texto asociado al valor del control.")]
        [Browsable(false)]
        public override string TextValue
        {
            get
            {
                return ctlDrpDwnLst.Text;
            }
            set
            {
                // Setting Text on a DropDownList selects the item with that value.
                ctlDrpDwnLst.Text = value;
            }
        }    

      
        #region Misc propertys


        /// <summary>
        /// Colección de elementos del campo desplegable.
        /// </summary>
        [Description ("Colección de elementos del campo desplegable.")]
        [Category("Evolution")]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Editor("System.Web.UI.Design.WebControls.ListItemsCollectionEditor,System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [MergableProperty(false)]
        public ListItemCollection Items 
        { 
            get 
            {
                // There is no setter, so markup and code add to the inner list's collection rather
                // than replacing it.
                return ctlDrpDwnLst.Items;
            } 
        }
        /// <summary>
        /// The selected Item of the drop-down list.
        /// </summary>
        [Browsable(false)]
        public ListItem SelectedItem
        {
            get { return ctlDrpDwnLst.SelectedItem; }
        }
        /// <summary>
        /// The index of the selected Item of the drop-down list.
        /// </summary>
        [Browsable(false)]
        public int SelectedIndex
        {
            get { return ctlDrpDwnLst.SelectedIndex; }
        }
        /// <summary>
        /// The Value of the selected Item of the drop-down list.
        /// </summary>
        [Browsable(false)]
        public string SelectedValue
        {
            get { return ctlDrpDwnLst.SelectedValue; }
        }
        public override string ValorDefecto
        {
            get
            {
                return ctlDrpDwnLst.SelectedValue;
            }
            set
            {
                // DropDownList throws when items are already loaded and none has this value.
                // Before any items exist, it holds the value and applies it once they are added.
                ctlDrpDwnLst.SelectedValue = value;
            }
        }
    
        /// <summary>
        /// PostBackControl_ValidationGroup
        /// </summary>
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("PostBackControl_ValidationGroup")]
        public virtual string ValidationGroup
        {
            get
            {
                return ctlDrpDwnLst.ValidationGroup;
            }
            set
            {
                ctlDrpDwnLst.ValidationGroup = value;
            }
        }
        #endregion

        #endregion

        #region Métodos Privados o Protegidos

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // In the page designer, the list's text is set to Clave.
            if (DesignMode)
            {
                ctlDrpDwnLst.Text = this.Clave;
            }
        }

        protected override void LoadViewState(object savedState)
        {
            // Expects the two-slot array made by SaveViewState: slot 0 goes back to the base class
            // and slot 1 to the item collection, each only when not null. A saved state of any
            // other shape fails the cast.
            if (savedState != null)
            {
                object[] state = (object[])savedState;
                if (state[0] != null)
                    base.LoadViewState(state[0]);
                if (state[1] != null && Items != null)
                    ((IStateManager)Items).LoadViewState(state[1]);
            }
        }

        /// <summary>
        /// Same unpacking as the override, for callers that go through IStateManager.
        /// </summary>
        void IStateManager.LoadViewState(object savedState)
        {
            if(savedState!=null)
            {
                object[] state = (object[])savedState;
                if (state[0] != null)
                    base.LoadViewState(state[0]);
                if (state[1] != null && Items != null)
                    ((IStateManager)Items).LoadViewState(state[1]);
            }
        }

        protected override void TrackViewState()
        {
            // Base tracking starts first, then the item collection's, so items added or changed
            // after this point are saved with the state.
            base.TrackViewState();
            if (Items != null)
                ((IStateManager)Items).TrackViewState();
        }

        void IStateManager.TrackViewState()
        {
            // Only this path sets the flag read by IStateManager.IsTrackingViewState; the
            // protected override leaves it false.
            this.isTrackingViewState = true;
            base.TrackViewState();
            if (Items != null)
                ((IStateManager)Items).TrackViewState();
        }

        protected override object SaveViewState()
        {
            // The slot order must match LoadViewState: base state first, item collection state
            // second.
            object[] state = new object[2];
            state[0] = base.SaveViewState();
            state[1] = (Items != null ? ((IStateManager)Items).SaveViewState() : null);
            return state;
        }

        object IStateManager.SaveViewState()
        {
            object[] state = new object[2];
            state[0] = base.SaveViewState();
            state[1] = (Items != null ? ((IStateManager)Items).SaveViewState() : null);
            return state;
        }
        
        bool IStateManager.IsTrackingViewState
        {
            get { return this.isTrackingViewState; }
        }

        /// <summary>
        /// Set by IStateManager.TrackViewState and never cleared.
        /// </summary>
        private bool isTrackingViewState;

        #endregion
    }
}

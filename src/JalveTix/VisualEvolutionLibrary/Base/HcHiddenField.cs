/*
 * Wraps a HiddenField as an expandable property object whose Value is kept in a private StateBag
 * and copied onto the field on every set, while the getter reads the bag alone. The bag is made on
 * first use, starts tracking at once if tracking has begun, and is saved and restored through the
 * IStateManager members.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary.Base{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class HcHiddenField : IStateManager{

        internal HiddenField hiddenField;
        protected readonly string ID;

        public HcHiddenField(string id, string text = null){
            ID = id;
            // The field is named "hdn" plus the id, so "Key" gives "hdnKey", and it keeps its own
            // view state as well.
            hiddenField = new HiddenField {ID = "hdn" + ID, EnableViewState = true};
            Value = text;
        }

        [LocalizedDescription(@"ctlHcHiddenField_Value_Desc")]
        [DefaultValue(@"")]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public string Value{
            get{
                // A missing or null entry reads as an empty string.
                return Convert.ToString(ViewState["hdn" + ID + "_Value"]);
            }set{
                ViewState["hdn" + ID + "_Value"] = value;
                hiddenField.Value = value;
            }
        }

        public string ClientID{
            // Comes from the inner field, so it reflects that field's naming container, not this
            // object.
            get { return hiddenField.ClientID; }
        }

        public override string ToString(){
            return string.Empty;
        }

        #region ViewState

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState { get { 
            if (_ViewState == null) {
                _ViewState = new StateBag();
                if (_marked)
                    ((IStateManager)_ViewState).TrackViewState();
            }
            return _ViewState;
        } }

        /// <summary>
        /// Marks each key dirty so the next save writes all of them.
        /// </summary>
        internal void MarkViewStateDirty(){
            foreach (string key in ViewState.Keys) {
                ViewState.SetItemDirty(key, true);
            }
        }

        bool IStateManager.IsTrackingViewState {
            get { return _marked; }
        }

        void IStateManager.LoadViewState(object state) {
            if (state != null)
                ((IStateManager)ViewState).LoadViewState(state);
        }
        Object IStateManager.SaveViewState() {
            if (ViewState != null)
                return ((IStateManager)ViewState).SaveViewState();
            return null;
        }
        void IStateManager.TrackViewState() {
            _marked = true;
            ((IStateManager)ViewState).TrackViewState();
        }
        StateBag _ViewState;
        bool _marked;

        #endregion

    }
}

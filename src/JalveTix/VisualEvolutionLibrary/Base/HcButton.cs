/*
 * Describes a server Button as a nested, expandable property object. Visible and Text live in a
 * private StateBag, and each setter also copies the value onto the wrapped Button, while the
 * getters read only the bag. The bag is created on first use and starts tracking at once if
 * TrackViewState already ran. An owning control can save and restore these values through the
 * IStateManager members, and MarkViewStateDirty forces all of them into the saved state.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary.Base{
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class HcButton : IStateManager{

        internal Button buttonControl;
        protected readonly string ID;

        public HcButton(string id, string text = null, bool visible = true){
            ID = id;
            // The inner button's ID is "btn" plus the given id; for example, id "Ok" gives
            // "btnOk".
            buttonControl = new Button { ID = "btn" + ID};
            Visible = visible;
            Text = text;
        }

        [LocalizedDescription("ctlHcButton_Visible_Desc")]
        [DefaultValue(true)]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public bool Visible{
            get{
                var o = ViewState["btn" + ID + "_Visible"];
                // A missing entry counts as visible, so Visible reads true until a value is
                // stored.
                return (o == null || (bool) o);
            }set{
                ViewState["btn" + ID + "_Visible"] = value;
                buttonControl.Visible = value;
            }
        }

        [LocalizedDescription("ctlHcButton_Text_Desc")]
        [DefaultValue("")]
        [Localizable(true)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public string Text{
            get{
                // Convert.ToString turns a missing or null entry into an empty string.
                return Convert.ToString(ViewState["btn" + ID + "_Text"]);
            }set{
                ViewState["btn" + ID + "_Text"] = value;
                buttonControl.Text = value;
            }
        }

        public override string ToString(){
            // Returns empty so the object shows no text when converted to a string, as in a
            // designer grid row.
            return string.Empty;
        }

        #region ViewState

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState{
            get{
                if (_viewState == null){
                    _viewState = new StateBag();
                    if (_marked)
                        ((IStateManager) _viewState).TrackViewState();
                }
                return _viewState;
            }
        }

        /// <summary>
        /// Marks every stored key dirty so the next SaveViewState includes all of them, even values
        /// set before tracking began.
        /// </summary>
        internal void MarkViewStateDirty(){
            foreach (string key in ViewState.Keys){
                ViewState.SetItemDirty(key, true);
            }
        }

        bool IStateManager.IsTrackingViewState{
            get { return _marked; }
        }

        void IStateManager.LoadViewState(object state){
            if (state != null)
                ((IStateManager) ViewState).LoadViewState(state);
        }
        Object IStateManager.SaveViewState(){
            return ViewState == null ? null : ((IStateManager) ViewState).SaveViewState();
        }
        void IStateManager.TrackViewState(){
            _marked = true;
            ((IStateManager) ViewState).TrackViewState();
        }

        private StateBag _viewState;
        private bool _marked;

        #endregion

    }
}

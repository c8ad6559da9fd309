/*
 * Holds the settings of a document viewer as a nested object that a property grid can expand. It
 * owns an open button and a treated button, and keeps its flags and document id in a private
 * StateBag. Through IStateManager the owning control saves this object's state and the state of
 * both buttons as a three-slot array: own bag, open button, treated button. LoadViewState reads
 * the array back in that same order. TrackViewState must be called before changes are recorded.
 * DocumentTreated is not part of that state; it reads and writes a flag on the shared Gestion
 * transaction.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary.Base
{
	/// <summary>
	/// ExpandableObjectConverter lets a property grid expand this object into its sub-properties.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class DocumentViewerBase : IStateManager
	{
        #region Miembros privados
        private HcOpenButton openButton;
        HcTreatedButton treatedButton;
        #endregion Miembros privados

        public DocumentViewerBase()
        {
            // Both buttons are created here with localized texts, so they are non-null from
            // construction on. The treated button receives two texts, one for marking a document
            // treated and one for marking it not treated.
            SetOpenButton(new HcOpenButton("OpenButton", I18n.Localizer.GetString("ctlDocumentViewerBase_OpenButton_Text_Value")));
            SetTreatedButton(new HcTreatedButton("TreatedButton", I18n.Localizer.GetString("ctlDocumentViewerBase_TreatedButton_SetAsTreatedText_Value"), I18n.Localizer.GetString("ctlDocumentViewerBase_TreatedButton_SetAsNotTreatedText_Value")));
        }

        #region Miembros

        [Browsable(true), NotifyParentProperty(true),
        LocalizedDescription("ctlDocumentViewerBase_OpenButton_Desc"),
            PersistenceMode(PersistenceMode.Attribute),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HcOpenButton OpenButton
        {
            // There is no public setter; with DesignerSerializationVisibility.Content the designer
            // serializes the button's own properties instead of replacing the object.
            get { return openButton; }
        }
        private void SetOpenButton(HcOpenButton value)
        {
            openButton = value;
        }

        [Browsable(true), NotifyParentProperty(true),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
            PersistenceMode(PersistenceMode.Attribute),
            LocalizedDescription("ctlDocumentViewerBase_TreatedButton_Desc")]
        public HcTreatedButton TreatedButton
        {
            get { return treatedButton; }
        }
        private void SetTreatedButton(HcTreatedButton value)
        {
            treatedButton = value;
        }

        [LocalizedDescription("ctlDocumentViewerBase_DocumentHeadersVisible_Desc"),
        DefaultValue(false), NotifyParentProperty(true), Browsable(true)]
        public bool DocumentHeadersVisible
        {
            get
            {
                // An unset key returns false, matching the DefaultValue attribute, so the property
                // is only stored once it is assigned.
                object b = ViewState["DocumentHeadersVisible"];
                return (b == null) ? false : (bool)b;
            }
            set { ViewState["DocumentHeadersVisible"] = value; }
        }

        [DefaultValue(false), NotifyParentProperty(true),
        LocalizedDescription("ctlDocumentViewerBase_DocumentPropertiesVisible_Desc"), Browsable(true)]
        public bool DocumentPropertiesVisible
        {
            get
            {
                object b = ViewState["DocumentPropertiesVisible"];
                return (b == null) ? false : (bool)b;
            }
            set { ViewState["DocumentPropertiesVisible"] = value; }
        }

        [Browsable(true), NotifyParentProperty(true), DefaultValue(true),
        LocalizedDescription("ctlDocumentViewerBase_SendEnabled_Desc")]
        public bool SendEnabled
        {
            get
            {
                object b = ViewState["SendEnabled"];
                // Unlike the other flags, an unset SendEnabled defaults to true.
                return (b == null) ? true : (bool)b;
            }
            set { ViewState["SendEnabled"] = value; }
        }

        [Browsable(false)]
        public bool DocumentTreated
        {
            // Goes straight to Tratado on the current transaction's initial contact, so this
            // object's view state neither stores nor restores the value.
            get { return EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Tratado; }
            set { EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Tratado = value; }
        }

        [
        Description("IdDocument."),
        DefaultValue((long)-1),
        NotifyParentProperty(true),
        Browsable(true)
        ]
        public long IdDocument
        {
            get
            {
                object b = ViewState["IdDocument"];
                // -1 is returned while no id has been assigned, matching the DefaultValue of -1.
                return (b == null) ? -1 : (long)b;
            }
            set { ViewState["IdDocument"] = value; }
        }
        #endregion Miembros

        #region Metodos

		public override string ToString()
		{
			// Returns an empty string, so any text display of this object, such as its collapsed
			// property-grid row, is blank.
			return string.Empty;
		}
        #endregion Metodos

        #region Miembros de IStateManager
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState
        {
            get
            {
                if (viewState == null)
                {
                    // StateBag(false) makes the keys case-sensitive. If tracking began before the
                    // bag existed, the new bag starts tracking at once, so later assignments are
                    // still saved.
                    viewState = new StateBag(false);
                    if (this.isTrackingViewState)
                        ((IStateManager)viewState).TrackViewState();
                }
                return viewState;
            }
        }
        /// <summary>
        /// Flags every key currently in this object's own bag as dirty, so the next SaveViewState
        /// includes all of them and not only those changed since tracking began; the buttons' state
        /// is not touched.
        /// </summary>
        internal void MarkViewStateDirty()
        {
            foreach (string key in ViewState.Keys)
            {
                ViewState.SetItemDirty(key, true);
            }
        }

        private StateBag viewState;
        private bool isTrackingViewState;

        bool IStateManager.IsTrackingViewState
        {
            get { return isTrackingViewState; }
        }
        void IStateManager.LoadViewState(object state)
        {
            if (state != null)
            {
                // Expects the three-slot array built by SaveViewState; slot order is the contract
                // between the two methods.
                object[] states = (object[])state;
                if (states[0] != null)
                    ((IStateManager)ViewState).LoadViewState(states[0]);
                if (states[1] != null && OpenButton != null)
                    ((IStateManager)OpenButton).LoadViewState(states[1]);
                if (states[2] != null && TreatedButton != null)
                    ((IStateManager)TreatedButton).LoadViewState(states[2]);
            }
        }
        object IStateManager.SaveViewState()
        {
            // Slot 0 holds this object's bag, slot 1 the open button and slot 2 the treated
            // button.
            object[] states = new object[3];
            states[0] = ViewState != null ? ((IStateManager)ViewState).SaveViewState() : null;
            states[1] = OpenButton != null ? ((IStateManager)OpenButton).SaveViewState() : null;
            states[2] = TreatedButton != null ? ((IStateManager)TreatedButton).SaveViewState() : null;
            return states;
        }
        void IStateManager.TrackViewState()
        {
            // The flag is set first, so a bag created by the ViewState getter on the next line
            // also starts tracking.
            this.isTrackingViewState = true;
            ((IStateManager)ViewState).TrackViewState();
            if (OpenButton != null)
                ((IStateManager)OpenButton).TrackViewState();
            if (TreatedButton != null)
                ((IStateManager)TreatedButton).TrackViewState();
        }
        #endregion Miembros de IStateManager

    }
}

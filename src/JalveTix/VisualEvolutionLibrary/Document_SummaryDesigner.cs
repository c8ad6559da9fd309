/*
 * Provides design-time support for the Document_Summary control. Document_SummaryDesigner builds
 * its action lists once: the base designer's lists first, then a Document_SummaryActions instance.
 * Creating that instance fills in any empty CSS classes on the control. The action list's
 * properties read straight from the control but write through TypeDescriptor property descriptors.
 * That way the change goes through the component's descriptor, which the designer host can track,
 * instead of a direct field assignment. Which smart-tag items appear depends on ShowButtons each
 * time GetSortedActionItems runs. Rendering the design view first registers the download HTTP
 * handler with the host's web application service.
 */
using JalveTix.VisualEvolutionLibrary.HttpHandler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Smart-tag panel for one Document_Summary component, bound to the designer that created it.
    /// </summary>
    public class Document_SummaryActions : DesignerActionList
    {
        /// <summary>
        /// The designer's component cast once to Document_Summary; every getter reads from it and
        /// every setter writes to it.
        /// </summary>
        Document_Summary _control;
        /// <summary>
        /// Kept only so EditItems can hand the designer to DesignerHelper.
        /// </summary>
        Document_SummaryDesigner _designer;

        public Document_SummaryActions(Document_SummaryDesigner controlDesigner)
            : base(controlDesigner.Component)
        {
            // Building this list also gives each of the control's CSS classes that is not set its
            // default value; a class set by hand stays.
            _control = ((Document_Summary)(controlDesigner.Component));
            if (string.IsNullOrEmpty(_control.CssClass))
                _control.CssClass = "btn";
            if (string.IsNullOrEmpty(_control.LabelStyle.CssClass))
                _control.LabelStyle.CssClass = "grdetallecampo";
            if (string.IsNullOrEmpty(_control.ValueStyle.CssClass))
                _control.ValueStyle.CssClass = "grdetallevalor";
            if (string.IsNullOrEmpty(_control.ControlStyle.CssClass))
                _control.ControlStyle.CssClass = "btn";
            _designer = controlDesigner;
        }

        /// <summary>
        /// Always returns one header and the three Show* switches; the three caption items are
        /// appended only while ShowButtons is true. For example, with ShowButtons false the panel
        /// shows 3 property items, and with it true it shows 6.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The header's display text comes from the CommonTasks key, and its category from the
            // MyProperties key; every property item below uses that same category string so it is
            // grouped under this header.
            items.Add(new DesignerActionHeaderItem(JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_CommonTasks"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties")));
            items.Add(new DesignerActionPropertyItem("ShowHeaders", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryDesigner_ShowHeaders"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_ShowHeadersDescription")));
            items.Add(new DesignerActionPropertyItem("ShowProperties", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryDesigner_ShowProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_ShowPropertiesDescription")));
            items.Add(new DesignerActionPropertyItem("ShowButtons", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryDesigner_ShowButtons"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_ShowButtonsDesc")));
            
            // Reads the control's current ShowButtons value, so toggling that switch changes the
            // item list the next time the panel asks for it.
            if (this.ShowButtons)
            {
                items.Add(new DesignerActionPropertyItem("OpenButtonText", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryDesigner_OpenButtonText"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_OpenButtonTextDesc")));
                items.Add(new DesignerActionPropertyItem("TreatedButtonText", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryDesigner_TreatedButtonText"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_TreatedButtonTextDesc")));
                // Both the display name and the description of this item are looked up with the
                // same key.
                items.Add(new DesignerActionPropertyItem("UntreatedButtonText", JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Etiqueta en caso de no estar tratado"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("DesignerActionList_MyProperties"), JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Etiqueta en caso de no estar tratado")));
            }


            return items;
        }

        /// <summary>
        /// Texto del botón para abrir el documento
        /// </summary>
        public string OpenButtonText
        {
            get
            {
                return _control.OpenButtonText;
            }
            set
            {
                // The value is passed through ToString, so a null value throws here before the
                // descriptor is reached; an empty string is stored as is, with no default
                // substituted.
                GetProperty("OpenButtonText").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Texto etiqueta campo ToAdress
        /// </summary>
        public string ToLabel
        {
            get
            {
                return _control.ToLabel;
            }
            set
            {
                // An empty value restores the localized default label instead of storing a blank.
                // For example, clearing ToLabel sets it to the text for resource
                // "Document_Summary_TOADDRESS". A null value throws at ToString.
                if (string.IsNullOrEmpty(value.ToString()))
                    GetProperty("ToLabel").SetValue(_control, JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_Summary_TOADDRESS"));
                else
                    GetProperty("ToLabel").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Texto etiqueta campo remitente
        /// </summary>
        public string FromLabel
        {
            get
            {
                return _control.FromLabel;
            }
            set
            {
                // Same rule as ToLabel: empty means the localized "Document_Summary_FROMADDRESS"
                // text.
                if (string.IsNullOrEmpty(value.ToString()))
                    GetProperty("FromLabel").SetValue(_control, JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_Summary_FROMADDRESS"));
                else
                    GetProperty("FromLabel").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Texto etiqueta campo asunto
        /// </summary>
        public string SubjectLabel
        {
            get
            {
                return _control.SubjectLabel;
            }
            set
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    GetProperty("SubjectLabel").SetValue(_control, JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_Summary_SUBJECT"));
                else
                    GetProperty("SubjectLabel").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Etiqueta del campo fecha
        /// </summary>
        public string CreatedOnLabel
        {
            get
            {
                return _control.CreatedOnLabel;
            }
            set
            {
                // Empty means the localized "Document_SummaryCreatedOn" text.
                if (string.IsNullOrEmpty(value.ToString()))
                    GetProperty("CreatedOnLabel").SetValue(_control, JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("Document_SummaryCreatedOn"));
                else
                    GetProperty("CreatedOnLabel").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Etiqueta del campo Gestiones
        /// </summary>
        public string ChannelLabel
        {
            get
            {
                return _control.ChannelLabel;
            }
            set
            {
                // Empty means the localized text for the key "ChannelLabel".
                if (string.IsNullOrEmpty(value.ToString()))
                    GetProperty("ChannelLabel").SetValue(_control, JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("ChannelLabel"));
                else
                    GetProperty("ChannelLabel").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Texto del botón para marcar un documento como tratado
        /// </summary>
        public string TreatedButtonText
        {
            get
            {
                return _control.TreatedButtonText;
            }
            set
            {
                // Unlike the label properties, an empty caption here is stored as an empty string
                // rather than replaced by a default.
                GetProperty("TreatedButtonText").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Texto para el botón para marcar el documento como no tratado
        /// </summary>
        public string UntreatedButtonText
        {
            get
            {
                return _control.UntreatedButtonText;
            }
            set
            {
                GetProperty("UntreatedButtonText").SetValue(_control, value.ToString());
            }
        }

        /// <summary>
        /// Indica si se ocultan las cabeceras
        /// </summary>
        public bool ShowHeaders
        {
            get
            {
                return _control.ShowHeaders;
            }
            set
            {
                // The bool is handed to the descriptor directly, without any ToString conversion.
                GetProperty("ShowHeaders").SetValue(_control, value);
            }
        }

        /// <summary>
        /// Indica si se ocultan las propiedades
        /// </summary>
        public bool ShowProperties
        {
            get
            {
                return _control.ShowProperties;
            }
            set
            {
                GetProperty("ShowProperties").SetValue(_control, value);
            }
        }

        /// <summary>
        /// Indica si se ocultan los botones
        /// </summary>
        public bool ShowButtons
        {
            get
            {
                return _control.ShowButtons;
            }
            set
            {
                GetProperty("ShowButtons").SetValue(_control, value);
            }
        }

        /// <summary>
        /// Looks the property up by name on the control's runtime property collection, so it finds
        /// any property the control exposes, including ones added through type descriptors.
        /// </summary>
        PropertyDescriptor GetProperty(string name)
        {

            PropertyDescriptor property = TypeDescriptor.GetProperties(_control)[name];
            if (property != null)
            {
                return property;
            }
            // A name the control does not expose raises ArgumentException; the message is the
            // literal "name" and the requested name is the parameter name.
            throw new ArgumentException("name", name);
        }
        public void EditItems()
        {
            // Passes the stored designer, the control and the property name "Items" to
            // DesignerHelper.EditValue.
            DesignerHelper.EditValue(_designer, _control, "Items");
        }
    }

    /// <summary>
    /// SupportsPreviewControl(true) makes the designer render from a preview copy of the control
    /// rather than the live component.
    /// </summary>
    [SupportsPreviewControl(true)]
    public class Document_SummaryDesigner : CompositeControlDesigner
    {

        /// <summary>
        /// Built on first access to ActionLists and reused afterwards.
        /// </summary>
        DesignerActionListCollection _actionLists;

        #region DesignTime

        /// <summary>
        /// Lets the control be resized on the design surface.
        /// </summary>
        public override bool AllowResize
        {
            get { return true; }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built only once per designer, so the action list's constructor, and with it the
                // CSS defaulting, runs once per designer instance.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    // Base lists go first, so the inherited tasks appear ahead of this control's
                    // items.
                    _actionLists.AddRange(base.ActionLists);
                    _actionLists.Add(new Document_SummaryActions(this));
                }
                return _actionLists;
            }
        }

        #endregion

        /// <summary>
        /// Método que devuelve la vista del control en diseño
        /// </summary>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // Runs every time the design view is rendered, before the markup is produced, passing
            // whatever IWebApplication service the host supplies.
            DownloadHandler.RegisterHttpHandler((System.Web.UI.Design.IWebApplication)GetService(typeof(IWebApplication)));
            return base.GetDesignTimeHtml();
        }
    }
}

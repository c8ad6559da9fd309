/*
 * Renders a caption beside a value control that a subclass supplies, and lets the designer edit
 * that caption. Caption settings are kept in ViewState. CreateChildControls resolves the caption
 * text, applies alignment, margin and default widths, and then adds the label and value controls.
 * ControlEtiquetadoActions exposes EtiquetaAuto and TextoEtiqueta as smart-tag items and writes
 * them through property descriptors. ControlEtiquetadoDesigner builds its action list once,
 * placing the base lists first and this list after them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using ZALTEVAN.Comun;
using JalveTix.VisualEvolutionLibrary.Properties;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary.Base
{
    public abstract class ControlEtiquetado : CompositeControl
    {
        /// <summary>
        /// Created with the control and given a fixed ID. LabelStyle hands out this instance's
        /// style object, so styling set there reaches the rendered label.
        /// </summary>
        protected Label wcLabel = new Label(){ ID = "wcLabel"};
        
        [Localizable(true), Category("Evolution"), DefaultValue(""), LocalizedDescription("ctlControlEtiquetado_TextoEtiqueta_Desc")]
        public string TextoEtiqueta
        {
            get 
            {
                // A missing ViewState entry means the property was never set, so the empty string
                // is returned.
                if (ViewState["TextoEtiqueta"] == null)
                    return string.Empty;

                return (string)ViewState["TextoEtiqueta"];
            }
            set
            {
                ViewState["TextoEtiqueta"] = value;
            }
        }

        [Localizable(true), Category("Evolution"), DefaultValue(true), LocalizedDescription("ctlControlEtiquetado_EtiquetaAuto_Desc")]
        public bool EtiquetaAuto
        {
            get
            {
                // Defaults to true, so the automatic caption is used until this is explicitly set
                // to false.
                if (ViewState["EtiquetaAuto"] == null)
                    return true;
                
                return (bool)ViewState["EtiquetaAuto"];
            }
            set
            {
                ViewState["EtiquetaAuto"] = value;
            }
        }

        /// <summary>
        /// Indica tanto el alineado horizontal del texto de la etiqueta como la posición de la etiqueta respecto al control de entrada de datos.
        /// </summary>
        [Localizable(true), Category("Appearance"), DefaultValue(HorizontalAlign.Left), LocalizedDescription("ctlControlEtiquetado_LabelHorizontalAlign_Desc")]
        public HorizontalAlign LabelHorizontalAlign
        {
            get
            {
                // An unset value falls back to Left, matching the DefaultValue attribute.
                if (ViewState["LabelHorizontalAlign"] == null)
                    return HorizontalAlign.Left;

                return (HorizontalAlign)ViewState["LabelHorizontalAlign"];
            }
            set
            {
                ViewState["LabelHorizontalAlign"] = value;
            }
        }

        [Category("Styles"), DefaultValue(null), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), LocalizedDescription("ctlControlEtiquetado_LabelStyle_Desc")]
        public Style LabelStyle
        {
            get
            {
                // Returns the live style object and has no setter; changes are persisted as
                // content through DesignerSerializationVisibility.Content.
                return this.wcLabel.ControlStyle;
            }
        }
        
        [Category("Styles"), DefaultValue(null), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), LocalizedDescription("ctlControlEtiquetado_ValueStyle_Desc")]
        public Style ValueStyle
        {
            get
            {
                // Reads through the subclass's wcValue. Styles set here reach the control that
                // CreateChildControls adds only if wcValue returns the same instance on each call.
                return this.wcValue.ControlStyle;
            }
        }

        /// <summary>
        /// Obtiene la colección de controles secundarios del control del servidor.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                // Any access to Controls first forces CreateChildControls to run. The framework
                // guards against re-entry, so the Controls.Add calls made during creation do not
                // loop.
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Supplies the automatic caption; CreateChildControls appends a colon to it and
        /// HTML-encodes it.
        /// </summary>
        protected abstract string sAutoLabelText { get; }
        protected abstract WebControl wcValue { get; }
        
        /// <summary>
        /// Este método se sobrecarga para centrar verticalmente la etiqueta y el valor, alinear la etiqueta y repartir el ancho entre ambos.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            
            // For example, an automatic text of Name becomes "Name:". With EtiquetaAuto false and
            // TextoEtiqueta empty, the label ends up empty, which later drops the label and widens
            // the value control.
            if (EtiquetaAuto)
                wcLabel.Text = (this.sAutoLabelText + ":").HtmlEncode();
            else
                wcLabel.Text = this.TextoEtiqueta.HtmlEncode();

            wcLabel.Style.Remove(HtmlTextWriterStyle.TextAlign);
            // The alignment is written as the enum name, for example Right.
            wcLabel.Style.Add(HtmlTextWriterStyle.TextAlign, Convert.ToString(this.LabelHorizontalAlign));
            // A right-aligned caption gets a 10px right margin to separate it from the value. In
            // every other case the margin is removed, so one left over from an earlier setting
            // does not remain.
            if (this.LabelHorizontalAlign == HorizontalAlign.Right)
                wcLabel.Style.Add(HtmlTextWriterStyle.MarginRight, "10px");
            else
                wcLabel.Style.Remove(HtmlTextWriterStyle.MarginRight);

            // Both controls get middle vertical alignment so the caption and the value line up on
            // one row.
            VerticalAlign vaAlign = VerticalAlign.Middle;
            wcLabel.Style.Add(HtmlTextWriterStyle.VerticalAlign, vaAlign.ToString());
            wcValue.Style.Add(HtmlTextWriterStyle.VerticalAlign, vaAlign.ToString());

            // Widths are filled in only when none is set. Label and value get 47% each, which
            // totals 94%.
            if (wcLabel.Width.IsEmpty)
                wcLabel.Width = new Unit(47, UnitType.Percentage);

            if (wcValue.Width.IsEmpty)
            {
                wcValue.Width = new Unit(47, UnitType.Percentage);
                // When there is no caption, the value control takes the whole 94% on its own.
                if (wcLabel.Text == string.Empty)
                    wcValue.Width = new Unit(94, UnitType.Percentage);
            }

            // The label is added only when it has text. The value is always added, and after the
            // label, which fixes their order in the output.
            if (wcLabel.Text != string.Empty)
                Controls.Add(wcLabel);
            
            Controls.Add(wcValue);
        }
    }

    /// <summary>
    /// Smart-tag action list for a ControlEtiquetado in the designer.
    /// </summary>
    public class ControlEtiquetadoActions : DesignerActionList
    {
        private ControlEtiquetado control;

        public ControlEtiquetadoActions(ControlEtiquetado component)
            : base(component)
        {
            // The typed reference is used to read current property values.
            this.control = component;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem(Localizer.GetString("ctlControlEtiquetado_Actions_Header"), "PROPERTIES"));
            items.Add(new DesignerActionPropertyItem("EtiquetaAuto", Localizer.GetString("ctlControlEtiquetado_Actions_EtiquetaAuto"), "PROPERTIES", Localizer.GetString("ctlControlEtiquetado_Actions_EtiquetaAuto_Desc")));
            // The caption-text item is offered only when EtiquetaAuto is false, because the text
            // is ignored while the automatic caption is on.
            if (!this.control.EtiquetaAuto)
                items.Add(new DesignerActionPropertyItem("TextoEtiqueta", Localizer.GetString("ctlControlEtiquetado_Actions_TextoEtiqueta"), "PROPERTIES", Localizer.GetString("ctlControlEtiquetado_Actions_TextoEtiqueta_Desc")));

            return items;
        }

        public string TextoEtiqueta
        {
            get { return this.control.TextoEtiqueta; }
            // Writing through a PropertyDescriptor instead of assigning directly lets the design
            // host see the change.
            set { GetProperty("TextoEtiqueta").SetValue(this.control, value); }
        }

        public Boolean EtiquetaAuto
        {
            get { return this.control.EtiquetaAuto; }
            set { GetProperty("EtiquetaAuto").SetValue(this.control, value); }
        }

        private System.ComponentModel.PropertyDescriptor GetProperty(string propertyName)
        {
            // Looks up the property by name on the component and throws ArgumentException when no
            // property has that name.
            System.ComponentModel.PropertyDescriptor retval = System.ComponentModel.TypeDescriptor.GetProperties(control)[propertyName];

            if (retval == null) throw new ArgumentException("Cant Get Property", propertyName);
            return retval;
        }
    }

    public abstract class ControlEtiquetadoDesigner : CompositeControlDesigner
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built lazily on first access and then cached. The cast assumes the designed
                // component is a ControlEtiquetado and throws InvalidCastException otherwise.
                if (this.actionLists == null)
                {
                    this.actionLists = new DesignerActionListCollection();
                    this.actionLists.AddRange(base.ActionLists);

                    ControlEtiquetado ctlActive = (ControlEtiquetado)this.Component;
                    this.actionLists.Add(new ControlEtiquetadoActions(ctlActive));
                }
                return this.actionLists;
            }
        }
    }
}

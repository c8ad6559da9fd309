/*
 * Renders an ASP.NET composite web control that shows one label per configured client attribute,
 * laid out by RepeatInfo as a table, flow or list. Render writes the base output, then hands the
 * control to RepeatInfo as its own IRepeatInfoUser. RepeatInfo calls RenderItem once per element;
 * each call builds a DatosCliente_Label, merges the group's label and value styles into it, adds
 * it to Controls and renders it on the spot. Layout settings persist in ViewState, and padding and
 * spacing only apply when the control style is a TableStyle. The designer classes add a smart-tag
 * task that edits the Etiquetas collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary;

namespace JalveTix.VisualEvolutionLibrary
{
    [DefaultProperty("Etiquetas")]
    [Designer(typeof(DatosCliente_LabelGroup_Designer))]
    [DisplayName("DatosCliente (LabelGroup)")]
    [ToolboxBitmap(typeof(ListView))]
    [ToolboxData(
        @"<{0}:DatosCliente_LabelGroup runat=server LabelStyle-Font-Bold=""True"" Width=""100%"">
                    <evo:DatosCliente_LabelGroupElement AtributoCliente=""Nombre"" />
                 </{0}:DatosCliente_LabelGroup>")]
    [ParseChildren(true, "Etiquetas")]
    public class DatosCliente_LabelGroup : CompositeControl, IRepeatInfoUser
    {
        /// <summary>
        /// Created lazily by the Etiquetas getter, so callers always get a list, even when markup
        /// declares no elements.
        /// </summary>
        private List<DatosCliente_LabelGroupElement> _etiquetas;

        private DatosCliente_Label labelTemplate;
        /// <summary>
        /// Exposed read-only and merged into every label at render time, so markup and the designer
        /// configure the shared instances rather than replacing them.
        /// </summary>
        private Style labelStyle = new Style();
        private Style valueStyle = new Style();

        [DisplayName("Etiquetas")]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Editor(typeof(DatosCliente_LabelGroupElementCollectionEditor), typeof(UITypeEditor))]
        [Description("Elementos a mostrar en el componente.")]
        public virtual List<DatosCliente_LabelGroupElement> Etiquetas
        {
            get
            {
                if (_etiquetas == null)
                    _etiquetas = new List<DatosCliente_LabelGroupElement>();
                return _etiquetas;
            }
        }

        /// <summary>
        /// Calling EnsureChildControls on every access means any use, including Controls.Add in
        /// RenderItem, first creates the empty literal, so it always sits ahead of the labels.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// The labels are child controls added while rendering. The host marks the group
        /// pre-rendered only when it already has a child then, and only then does each label added
        /// later run its PreRender, which fills its value: an empty literal is that first child.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Add(new LiteralControl());
        }

        [Description("DatosCliente_LabelGroup_RepeatColumns")]
        [DefaultValue(0)]
        [Category("Layout")]
        public virtual int RepeatColumns
        {
            get
            {
                // ViewState holds the boxed int across postbacks; a missing key means the property
                // was never set, so the declared default 0 is reported.
                var obj = ViewState["RepeatColumns"];
                if (obj != null)
                    return (int) obj;
                return 0;
            }
            set
            {
                // Negative counts are rejected; 0 is accepted and passed to RepeatInfo unchanged.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                ViewState["RepeatColumns"] = value;
            }
        }

        [Description("Item_RepeatDirection")]
        [DefaultValue(RepeatDirection.Vertical)]
        [Category("Layout")]
        public virtual RepeatDirection RepeatDirection
        {
            get
            {
                var obj = ViewState["RepeatDirection"];
                if (obj != null)
                    return (RepeatDirection) obj;
                return RepeatDirection.Vertical;
            }
            set
            {
                // Rejects values outside the enum's range, for example an integer 5 cast to
                // RepeatDirection, before they reach ViewState.
                if ((int) value < 0 || value > RepeatDirection.Vertical)
                    throw new ArgumentOutOfRangeException("value");
                ViewState["RepeatDirection"] = value;
            }
        }

        [Category("Layout")]
        [DefaultValue(RepeatLayout.Table)]
        [Description("Item_RepeatDirection")]
        public virtual RepeatLayout RepeatLayout
        {
            get
            {
                var obj = ViewState["RepeatLayout"];
                if (obj != null)
                    return (RepeatLayout) obj;
                return RepeatLayout.Table;
            }
            set
            {
                // Accepts the members from Table through OrderedList; any other cast integer
                // throws.
                if ((int) value < 0 || value > RepeatLayout.OrderedList)
                    throw new ArgumentOutOfRangeException("value");
                ViewState["RepeatLayout"] = value;
            }
        }

        [Description("The padding between each item.")]
        [DefaultValue(-1)]
        [Category("Layout")]
        [Localizable(true)]
        public virtual int CellPadding
        {
            get
            {
                // -1 reports "not set" and matches DefaultValue, so reading the value does not
                // create the style; a layout other than Table has no TableStyle and no padding.
                if (ControlStyleCreated && ControlStyle is TableStyle)
                    return ((TableStyle) ControlStyle).CellPadding;
                return -1;
            }
            // Reading ControlStyle creates the style if needed, so under a non-Table layout the
            // value is silently dropped and the getter keeps returning -1.
            set { if (ControlStyle is TableStyle) ((TableStyle) ControlStyle).CellPadding = value; }
        }

        [DefaultValue(-1)]
        [Description("The spacing between each item.")]
        [Localizable(true)]
        [Category("Layout")]
        public virtual int CellSpacing
        {
            get
            {
                if (ControlStyleCreated && ControlStyle is TableStyle)
                    return ((TableStyle) ControlStyle).CellSpacing;
                return -1;
            }
            set { if (ControlStyle is TableStyle) ((TableStyle) ControlStyle).CellSpacing = value; }
        }

        /// <summary>
        /// These three false flags tell RepeatInfo to emit only ordinary items, so RenderItem never
        /// receives header, footer or separator types.
        /// </summary>
        [Browsable(false)]
        public bool HasHeader => false;

        [Browsable(false)]
        public bool HasFooter => false;

        [Browsable(false)]
        public bool HasSeparators => false;

        [Browsable(false)]
        public int RepeatedItemCount
        {
            // RepeatInfo loops from 0 to this count minus one, and each index is later used
            // directly against Etiquetas in RenderItem.
            get
            {
                if (Etiquetas == null)
                    return 0;
                return Etiquetas.Count;
            }
        }

        [Description("Estilo de las etiquetas")]
        [DefaultValue(null)]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Styles")]
        public Style LabelStyle => labelStyle;

        [DefaultValue(null)]
        [Category("Styles")]
        [Description("Estilo de los valores")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public Style ValueStyle => valueStyle;

        protected override Style CreateControlStyle()
        {
            // The choice happens once, when the style is first created: Table gets a TableStyle
            // over the same ViewState so padding and spacing persist; changing RepeatLayout
            // afterwards does not swap the existing style.
            if (RepeatLayout != RepeatLayout.Table)
                return base.CreateControlStyle();
            return new TableStyle(ViewState);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Style style = null;
            base.Render(writer);
            // With no elements nothing repeats, and the control is not registered for event
            // validation.
            if (Etiquetas.Count <= 0)
                return;
            var repeatInfo = new RepeatInfo();
            // Passing the style only if it already exists avoids creating one just to render; a
            // null style makes RepeatInfo write its outer element without style attributes.
            if (ControlStyleCreated)
                style = ControlStyle;
            repeatInfo.RepeatColumns = RepeatColumns;
            repeatInfo.RepeatDirection = RepeatDirection;
            repeatInfo.RepeatLayout = RepeatLayout;
            repeatInfo.RenderRepeater(writer, this, style, this);
            // Page is null when the control renders outside a page, so registration is skipped
            // then.
            if (Page != null)
                Page.ClientScript.RegisterForEventValidation(UniqueID);
        }

        /// <summary>
        /// Returning null gives repeated cells no style of their own; the look comes entirely from
        /// each label's styles.
        /// </summary>
        public Style GetItemStyle(ListItemType itemType, int repeatIndex)
        {
            return null;
        }

        public void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
        {
            var etiqueta = labelTemplate;
            // The index is in range because RepeatedItemCount equals Etiquetas.Count.
            var etiquetaInfo = Etiquetas[repeatIndex];
            if (etiqueta != null)
                etiqueta.Attributes.Clear();
            else
                etiqueta = new DatosCliente_Label();

            etiqueta.AtributoCliente = etiquetaInfo.AtributoCliente.ToString();
            // IDs run Etiqueta0, Etiqueta1 and so on; CompositeControl is a naming container, so
            // they are scoped under the group's UniqueID.
            etiqueta.ID = "Etiqueta" + repeatIndex;
            etiqueta.Width = new Unit(100, UnitType.Percentage);
            // MergeWith copies only the group style properties the label has not already set, so a
            // label's own settings win.
            etiqueta.LabelStyle.MergeWith(LabelStyle);
            etiqueta.ValueStyle.MergeWith(ValueStyle);
            // The label has to join the control tree before RenderControl, otherwise it renders
            // without having gone through PreRender.
            Controls.Add(etiqueta);
            etiqueta.RenderControl(writer);
        }
    }

    /// <summary>
    /// Smart-tag task list bound to the designer's component; it keeps both the control and its
    /// designer for EditItems.
    /// </summary>
    public class DatosCliente_LabelGroup_Actions : DesignerActionList
    {
        private DatosCliente_LabelGroup control;
        private DatosCliente_LabelGroup_Designer designer;

        public DatosCliente_LabelGroup_Actions(DatosCliente_LabelGroup_Designer controlDesigner)
            : base(controlDesigner.Component)
        {
            control = (DatosCliente_LabelGroup) controlDesigner.Component;
            designer = controlDesigner;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            var items = new DesignerActionItemCollection();
            items.Add(new DesignerActionHeaderItem("Common Tasks", "Tasks"));
            // The string "EditItems" must match the public method name below, because the action
            // item invokes it by name; the final true also lists it as a designer verb.
            items.Add(new DesignerActionMethodItem(this, "EditItems", "Edit Labels...", "Tasks", "Edit Labels...", true));
            return items;
        }

        [Editor(typeof(FontNameEditor), typeof(UITypeEditor))]
        public string Name
        {
            get { return control.Font.Name; }
            set
            {
                var _name = typeof(Font).GetProperty("Name");
                _name.SetValue(control.Font, value, null);
            }
        }

        /// <summary>
        /// Looks the property up through TypeDescriptor, so designer-filtered descriptors are
        /// returned, and throws ArgumentException naming the property when none matches.
        /// </summary>
        private PropertyDescriptor GetProperty(string propertyName)
        {
            var property = TypeDescriptor.GetProperties(control)[propertyName];
            if (property == null)
                throw new ArgumentException("Matching IDataViewBox property not found!", propertyName);
            return property;
        }

        public void EditItems()
        {
            // Delegates to DesignerHelper with the designer, the control and the Etiquetas
            // property name.
            DesignerHelper.EditValue(designer, control, "Etiquetas");
        }
    }

    [SupportsPreviewControl(true)]
    public class DatosCliente_LabelGroup_Designer : CompositeControlDesigner
    {
        private DesignerActionListCollection actionLists;

        public override bool AllowResize => true;

        /// <summary>
        /// Built once and cached; the base lists are added first, so the standard composite-control
        /// tasks come before this control's own task.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.AddRange(base.ActionLists);
                    actionLists.Add(new DatosCliente_LabelGroup_Actions(this));
                }
                return actionLists;
            }
        }
    }

    /// <summary>
    /// One entry per label to render; ToString returns the enum member name, for example "Nombre".
    /// </summary>
    [ToolboxItem(false)]
    public class DatosCliente_LabelGroupElement
    {
        [Browsable(true)]
        [Localizable(true)]
        [DefaultValue(AtributosCliente.Nombre)]
        public AtributosCliente AtributoCliente { get; set; }

        public override string ToString()
        {
            return Convert.ToString(AtributoCliente);
        }
    }
}

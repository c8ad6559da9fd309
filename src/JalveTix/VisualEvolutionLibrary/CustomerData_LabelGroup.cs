/*
 * Renders a customer record as a grid of labelled values. The Labels list holds one element per
 * customer column. At render time RepeatInfo lays these out by RepeatColumns, RepeatDirection and
 * RepeatLayout, and calls back into RenderItem once per element. Each callback builds a
 * CustomerData_Label for that column, adds it to the child controls and renders it, passing down
 * the group's LabelStyle and ValueStyle. Repeat settings live in ViewState, and CellPadding and
 * CellSpacing exist only when the control style is a TableStyle, while a designer and its action
 * list give the design surface a smart tag that sets default CSS classes and opens the Labels
 * editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.ExtensionMethods;
using JalveTix.EvolutionLibrary.Models;
using JalveTix.VisualEvolutionLibrary.I18n;

namespace JalveTix.VisualEvolutionLibrary
{

    /// <summary>
    /// ParseChildren maps each inner CustomerData_LabelGroupElement tag to an entry of Labels, and
    /// the toolbox markup starts the group with one element for the Nombre column.
    /// </summary>
    [ToolboxBitmap(typeof(ListView))]
    [ToolboxData(@"<{0}:CustomerData_LabelGroup runat=server >
                    <evo:CustomerData_LabelGroupElement CustomerColumn=""Nombre"" />
                 </{0}:CustomerData_LabelGroup>")]
    [ParseChildren(true, "Labels")]
    [Designer(typeof(CustomerData_LabelGroup_Designer))]
    [DisplayName("CustomerData (LabelGroup)")]
    [DefaultProperty("Labels")]
    [LocalizedDescription("ctlCustomerDataPanel")]
    public class CustomerData_LabelGroup
         : CompositeControl, IRepeatInfoUser
    {
        /// <summary>
        /// Backing list for Labels, created on first read so Labels never returns null.
        /// </summary>
        private List<CustomerData_LabelGroupElement> _values;
        /// <summary>
        /// Label reused by RenderItem when set; while it is null, each item gets a new
        /// CustomerData_Label.
        /// </summary>
        private CustomerData_Label _template;
        /// <summary>
        /// Group-wide styles that are merged into every item label's LabelStyle and ValueStyle as
        /// the label renders.
        /// </summary>
        private Style _labelStyle = new Style();
        private Style _valueStyle = new Style();

        public CustomerData_LabelGroup()
        {

        }
        [DisplayName("Labels")]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [LocalizedDescription("ctlElementsToShowinComponent")]
        [Editor(typeof(CustomerData_LabelGroupElementCollectionEditor), typeof(UITypeEditor))]
        public virtual List<CustomerData_LabelGroupElement> Labels
        {
            get
            {
                if (this._values == null)
                    this._values = new List<CustomerData_LabelGroupElement>();
                return this._values;
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        public override ControlCollection Controls
        {
            get
            {
                // Creating the children before any access keeps the placeholder literal as the
                // first child, ahead of the labels that RenderItem adds.
                this.EnsureChildControls();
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

        [DefaultValue(0)]
        [Category("Layout")]
        [Description("CustomerData_LabelGroup_RepeatColumns")]
        public virtual int RepeatColumns
        {
            get
            {
                // A missing entry means the property was never set; 0 leaves the column count to
                // RepeatInfo, which then puts all items in one column when vertical or in one row
                // when horizontal.
                object saved = this.ViewState[@"RepeatColumns"];
                if (saved != null)
                    return (int)saved;
                return 0;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(@"RepeatColumns");
                this.ViewState[@"RepeatColumns"] = value;
            }
        }

        [Description("Item_RepeatDirection")]
        [DefaultValue(RepeatDirection.Vertical)]
        [Category("Layout")]
        public virtual RepeatDirection RepeatDirection
        {
            get
            {
                object saved = this.ViewState[@"RepeatDirection"];
                if (saved != null)
                    return (RepeatDirection)saved;
                return RepeatDirection.Vertical;
            }
            set
            {
                // Only Horizontal (0) and Vertical (1) are accepted; a cast integer such as 2 is
                // refused.
                if ((int)value < 0 || value > RepeatDirection.Vertical)
                    throw new ArgumentOutOfRangeException(@"RepeatDirection");
                this.ViewState[@"RepeatDirection"] = value;
            }
        }

        [Category("Layout")]
        [Description("Item_RepeatDirection")]
        [DefaultValue(RepeatLayout.Table)]
        public virtual RepeatLayout RepeatLayout
        {
            get
            {
                object savedLayout = this.ViewState[@"RepeatLayout"];
                if (savedLayout != null)
                    return (RepeatLayout)savedLayout;
                return RepeatLayout.Table;
            }
            set
            {
                // Accepts Table through OrderedList; the choice also decides, through
                // CreateControlStyle, whether the control style can hold cell padding and spacing.
                if ((int)value < 0 || value > RepeatLayout.OrderedList)
                    throw new ArgumentOutOfRangeException(@"RepeatLayout");
                this.ViewState[@"RepeatLayout"] = value;
            }
        }

        [Description("The padding between each item.")]
        [Category("Layout")]
        [Localizable(true)]
        [DefaultValue(-1)]
        public virtual int CellPadding
        {
            get
            {
                // Reading must not create the style, so -1 stands for unset both before the style
                // exists and when it is not a TableStyle.
                if (!ControlStyleCreated)
                    return -1;
                if (!(ControlStyle is TableStyle))
                    return -1;
                return ((TableStyle)ControlStyle).CellPadding;
            }
            // Only a TableStyle holds the padding, and CreateControlStyle returns one only when
            // RepeatLayout is Table at the moment the style is first created; under another layout
            // there are no cells to pad, and the value is not kept.
            set
            {
                if (ControlStyle is TableStyle)
                    ((TableStyle)ControlStyle).CellPadding = value;
            }
        }

        [Category("Layout")]
        [DefaultValue(-1)]
        [Description("The spacing between each item.")]
        [Localizable(true)]
        public virtual int CellSpacing
        {
            get
            {
                if (!ControlStyleCreated || !(ControlStyle is TableStyle))
                    return -1;
                return ((TableStyle)ControlStyle).CellSpacing;
            }
            set
            {
                if (ControlStyle is TableStyle)
                    ((TableStyle)ControlStyle).CellSpacing = value;
            }
        }

        /// <summary>
        /// These three answer IRepeatInfoUser: with no header, footer or separators, RepeatInfo
        /// asks RenderItem only for plain items.
        /// </summary>
        [Browsable(false)]
        public bool HasHeader
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public bool HasFooter
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public bool HasSeparators
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public int RepeatedItemCount
        {
            get
            {
                // RepeatInfo sizes the layout from this count; for example, 5 labels with
                // RepeatColumns 2 and Vertical give 3 rows, with items 0-2 down the first column
                // and items 3-4 down the second.
                if (Labels == null)
                    return 0;
                return Labels.Count;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        [DefaultValue((string)null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
        [Category("Styles")]
        [LocalizedDescription("ctlLabelsStyle")]
        public Style LabelStyle
        {
            get
            {
                return this._labelStyle;
            }
        }

        [DefaultValue((string)null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
        [LocalizedDescription("ctlValuesStyle")]
        [Category("Styles")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public Style ValueStyle
        {
            get
            {
                return this._valueStyle;
            }
        }

        protected override Style CreateControlStyle()
        {
            // The layout is read once, when the style is first created; a TableStyle built on the
            // control's ViewState keeps padding and spacing across postbacks.
            if (this.RepeatLayout != RepeatLayout.Table)
                return base.CreateControlStyle();
            return new TableStyle(this.ViewState);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Writes the outer div and its placeholder literal; the repeated items are written
            // after it.
            base.Render(writer);
            if (Labels.Count > 0)
            {
                RepeatInfo repeatInfo = new RepeatInfo();
                // Passing null when no style exists avoids creating one just to render;
                // RenderRepeater applies the style to the element it wraps the items in.
                Style style = ControlStyleCreated ? ControlStyle : null;
                repeatInfo.RepeatColumns = RepeatColumns;
                repeatInfo.RepeatDirection = RepeatDirection;
                repeatInfo.RepeatLayout = RepeatLayout;
                // The control is passed both as the control being repeated and as the
                // IRepeatInfoUser whose RenderItem is called for each index.
                repeatInfo.RenderRepeater(writer, this, style, this);
                // Only a group that rendered at least one label registers its UniqueID for event
                // validation.
                if (Page != null)
                    Page.ClientScript.RegisterForEventValidation(UniqueID);
            }
        }

        public Style GetItemStyle(ListItemType itemType, int repeatIndex)
        {
            // Items take no per-item style from RepeatInfo; their look comes only from the
            // LabelStyle and ValueStyle merges in RenderItem.
            return null;
        }

        public void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
        {
            var template = this._template;
            // repeatIndex runs from 0 to RepeatedItemCount - 1, so it indexes Labels directly.
            var dataItem = Labels[repeatIndex];
            if (template != null)
                template.Attributes.Clear();
            else
                template = new CustomerData_Label();
            // The label receives the column as its English translation text, the same text the
            // element's ToString returns.
            template.CustomerColumn = dataItem.CustomerColumn.EnglishTranslation();
            // Gives each item a distinct ID, for example index 2 becomes _item2, so labels under
            // the same naming container do not clash.
            template.ID = @"_item" + repeatIndex.ToString();
            template.Width = new Unit(100.0, UnitType.Percentage);
            // MergeWith copies only the group style properties that the label has not set itself,
            // so a label's own settings win.
            template.LabelStyle.MergeWith(this.LabelStyle);
            template.ValueStyle.MergeWith(this.ValueStyle);
            // Adding the label before rendering it makes it a child of this group, so it goes
            // through PreRender, which the class summary says fills its value, before
            // RenderControl writes it.
            Controls.Add(template);
            template.RenderControl(writer);
        }
    }

    public class CustomerData_LabelGroup_Actions
         : DesignerActionList
    {
        private CustomerData_LabelGroup _owner;
        private CustomerData_LabelGroup_Designer _designer;

        public CustomerData_LabelGroup_Actions(CustomerData_LabelGroup_Designer controlDesigner)
            : base(controlDesigner.Component)
        {
            // Creating the action list sets the group's default CSS classes for the control, its
            // values and its labels, overwriting any classes already set there.
            this._owner = (CustomerData_LabelGroup)controlDesigner.Component;
            this._owner.CssClass = @"clsLinkTable160";
            this._owner.ValueStyle.CssClass = @"clsValores";
            this._owner.LabelStyle.CssClass = @"clsTextoFicha";
            this._designer = controlDesigner;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection result = new DesignerActionItemCollection();
            // Builds a single Apariencia category whose only entry invokes EditItems; the final
            // true also lists the entry as a designer verb.
            result.Add(new DesignerActionHeaderItem(Localizer.GetString(@"Apariencia"), @"Apariencia"));
            result.Add(new DesignerActionMethodItem(this, @"EditItems", Localizer.GetString(@"Edit_Labels"), @"Apariencia", Localizer.GetString(@"Edit_Labels"), true));
            return result;
        }

        [Editor(typeof(FontNameEditor), typeof(UITypeEditor))]
        public string Name
        {
            get
            {
                // Reads and writes the group's font name, with a font name picker as its editor.
                return this._owner.Font.Name;
            }
            set
            {
                this._owner.Font.Name = value;
            }
        }

        private PropertyDescriptor GetProperty(string propertyName)
        {
            // Looks the property up on the group itself, and throws rather than returning null
            // when it is absent.
            PropertyDescriptor desc = TypeDescriptor.GetProperties(this._owner)[propertyName];
            if (desc != null)
                return desc;
            throw new ArgumentException("MissingItemType", propertyName);
        }

        public void EditItems()
        {
            // Opens the Labels collection editor for this group through its designer.
            DesignerHelper.EditTemplates(this._designer, this._owner, @"Labels");
        }
    }

    [SupportsPreviewControl(true)]
    public class CustomerData_LabelGroup_Designer
         : CompositeControlDesigner
    {
        private DesignerActionListCollection _actionLists;

        public override bool AllowResize
        {
            get
            {
                return true;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached, so the action list constructor and its CSS defaults run
                // on the first request for each designer instance; the base lists come first.
                if (this._actionLists == null)
                {
                    this._actionLists = new DesignerActionListCollection();
                    this._actionLists.AddRange(base.ActionLists);
                    this._actionLists.Add(new CustomerData_LabelGroup_Actions(this));
                }
                return this._actionLists;
            }
        }
    }

    [ToolboxItem(false)]
    public class CustomerData_LabelGroupElement
    {
        /// <summary>
        /// The customer attribute that one repeated label shows; RenderItem passes it to the label
        /// as its English translation.
        /// </summary>
        private AtributosCliente _CustomerColumn;

        [DefaultValue(AtributosCliente.Nombre)]
        [Localizable(true)]
        [Browsable(true)]
        public AtributosCliente CustomerColumn
        {
            get
            {
                return this._CustomerColumn;
            }
            set
            {
                this._CustomerColumn = value;
            }
        }

        public override string ToString()
        {
            // Shows the entry as its column's English translation text.
            return this.CustomerColumn.EnglishTranslation();
        }
    }
}

using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Date field: a text box for the date and a picker image that opens a calendar; the day
    /// picked there is written into the box in the date format of RegionalCode.
    /// </summary>
    [Designer(typeof(DatePickerDesigner))]
    [DefaultProperty("Text")]
    [ValidationProperty("Text")]
    [ToolboxData("<{0}:DatePicker runat=server></{0}:DatePicker>")]
    [ToolboxBitmap(typeof(Calendar))]
    public class DatePicker : CompositeControl, ITextControl
    {
        private readonly TextBox textBox = new TextBox { ID = "txtDate" };

        private readonly ImageButton image = new ImageButton { ID = "imgDate", CausesValidation = false, AlternateText = I18n.Localizer.GetString("ctlDate") };

        private readonly Calendar calendar = new Calendar { ID = "calDate", Visible = false };

        // The day picked in the calendar; it is written into the box at PreRender, after a
        // customer field that holds this picker has filled the box with the stored date.
        private string picked;

        public DatePicker()
        {
            image.Click += (sender, e) => ToggleCalendar();
            calendar.SelectionChanged += (sender, e) =>
            {
                picked = calendar.SelectedDate.ToString(DateFormat, Culture);
                calendar.Visible = false;
            };
        }

        /// <summary>
        /// The date as it stands in the text box.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        [Category("Appearance")]
        [DefaultValue("")]
        public string ImageCssClass
        {
            get { return image.CssClass; }
            set { image.CssClass = value; }
        }

        [Category("Appearance")]
        [DefaultValue("")]
        public string TextBoxCssClass
        {
            get { return textBox.CssClass; }
            set { textBox.CssClass = value; }
        }

        [Category("Behavior")]
        [DefaultValue("")]
        public string ValidationGroup
        {
            get { return textBox.ValidationGroup; }
            set { textBox.ValidationGroup = value; }
        }

        /// <summary>
        /// Name of the culture whose date format the field uses ("es-ES").
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("es-ES")]
        public string RegionalCode
        {
            get { return (string)ViewState["RegionalCode"] ?? "es-ES"; }
            set { ViewState["RegionalCode"] = value; }
        }

        /// <summary>
        /// .NET format in which a picked date is written: the short date of RegionalCode.
        /// </summary>
        protected virtual string DateFormat
        {
            get { return Culture.DateTimeFormat.ShortDatePattern; }
        }

        private System.Globalization.CultureInfo Culture
        {
            get { return System.Globalization.CultureInfo.CreateSpecificCulture(RegionalCode); }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (picked != null) Text = picked;
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            Controls.Add(textBox);
            Controls.Add(image);
            Controls.Add(calendar);
        }

        /// <summary>
        /// Opens the calendar on the date in the box, or closes it.
        /// </summary>
        private void ToggleCalendar()
        {
            calendar.Visible = !calendar.Visible;
            DateTime date;
            if (DateTime.TryParseExact(Text, DateFormat, Culture, System.Globalization.DateTimeStyles.None, out date))
            {
                calendar.SelectedDate = date;
                calendar.VisibleDate = date;
            }
        }
    }

    /// <summary>
    /// Designer that gives the DatePicker its task menu in the page editor.
    /// </summary>
    public class DatePickerDesigner : CompositeControlDesigner
    {
        DesignerActionListCollection _ActionLists = null;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built once on first request and reused, so the action list is
                // created only once per designer.
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    DatePicker CtlControndor = (DatePicker)Component;
                    _ActionLists.Add(new DatePickerActions(CtlControndor));
                }
                return _ActionLists;
            }
        }
    }

    public class DatePickerActions : DesignerActionList
    {
        DatePicker ctlDatePicker = null;

        public DatePickerActions(DatePicker ctlInner) : base(ctlInner)
        {
            ctlDatePicker = ctlInner;
        }

        /// <summary>
        /// The list is always empty, so the task menu for this control shows no items.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection collection = new DesignerActionItemCollection();
            return collection;
        }

        PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.ctlDatePicker)[propertyName];

            // Fails loudly on a mistyped name instead of returning null to the caller.
            if (prop == null)
                throw new ArgumentException("Incorrect property name", propertyName);
            else
                return prop;
        }
    }
}

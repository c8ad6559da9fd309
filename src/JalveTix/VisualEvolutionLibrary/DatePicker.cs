/*
 * A composite ASP.NET date field made of a text box and an image. Clicking the image runs the
 * client-side calendar script, which reads and writes the box in the short date format of the
 * culture named by RegionalCode. OnPreRender registers that script once per page and writes the
 * image's onclick call, passing the box's client id and a JSON object with the culture's format,
 * separator, first weekday and name arrays. CreateChildControls puts the two fixed fields into the
 * control tree, and the public properties pass straight through to those same fields. A designer
 * class and an action list give the control a smart tag in the page designer.
 */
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
        /// <summary>
        /// Created once with the control and kept across calls to CreateChildControls. Its ID
        /// becomes part of the client id that the calendar script uses to find the box.
        /// </summary>
        private readonly TextBox textBox = new TextBox { ID = "txtDate" };

        /// <summary>
        /// Clicking this image opens or closes the calendar; the script inserts the calendar
        /// element right after it.
        /// </summary>
        private readonly System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image { ID = "imgDate", AlternateText = I18n.Localizer.GetString("ctlDate") };

        /// <summary>
        /// The calendar, drawn in the browser under the picker image: it opens on the date in the
        /// box and writes the picked day into it in the .NET format given, with no postback, so
        /// the other fields of the page keep what was typed into them.
        /// </summary>
        private const string Script = @"function DatePicker_toggle(img, id, o) {
  var box = document.getElementById(id), cal = img.nextSibling;
  if (cal && cal.className == 'datePickerCalendar') return cal.parentNode.removeChild(cal);
  var tokens = o.format.match(/\\[\s\S]|'[^']*'|d{1,4}|M{1,4}|y+|([Hms])\1?|[\s\S]/g), gen = tokens.indexOf('d') + tokens.indexOf('dd') > -2;
  var names = function (t) { return o[(gen && t.charAt(0) == 'M' ? 'g' : '') + t]; };
  var text = function (t) { var c = t.charAt(0); return c == '\\' ? t.charAt(1) : c == ""'"" ? t.slice(1, -1) : t == '/' ? o.sep : t == '%' ? '' : t; };
  var format = function (day) {
    return tokens.map(function (t) {
      var c = t.charAt(0), n = { d: day.getDate(), M: day.getMonth() + 1, y: day.getFullYear() % (t.length < 3 ? 100 : 1e4), H: 0, m: 0, s: 0 }[c];
      return names(t) ? names(t)[c == 'M' ? n - 1 : day.getDay()] : n == null ? text(t) : ('000' + n).slice(-Math.max(t.length, String(n).length));
    }).join('');
  };
  var p = { d: 1, M: new Date().getMonth() + 1, y: new Date().getFullYear() }, v = new RegExp('^' + tokens.map(function (t) {
    return names(t) ? '(.+?)' : /^y/.test(t) ? '(\\d+)' : /^[dMHms]/.test(t) ? '(\\d\\d?)' : '(' + text(t).replace(/\W/g, '\\$&') + ')';
  }).join('') + '$').exec(box.value);
  if (v) tokens.forEach(function (t, i) { if (/^(d|dd|M+|y+)$/.test(t)) p[t.charAt(0)] = names(t) ? names(t).indexOf(v[i + 1]) + 1 : +v[i + 1]; });
  var picked = new Date(p.y < 100 ? p.y + 2000 : p.y, p.M - 1, p.d);
  cal = img.parentNode.insertBefore(document.createElement('div'), img.nextSibling);
  cal.className = 'datePickerCalendar';
  cal.style.cssText = 'position:absolute;z-index:1;background:#fff;border:1px solid #999;cursor:pointer';
  var show = function (k) {
    var m = k % 12, day = new Date(Math.floor(k / 12), m, 1), html = '<table><tr><th data-k=""' + (k - 1) + '"">&lt;</th><th colspan=""5"">' + o.MMMM[m] + ' ' + day.getFullYear() + '</th><th data-k=""' + (k + 1) + '"">&gt;</th>';
    for (var i = 0; i < 7; i++) html += (i ? '' : '</tr><tr>') + '<th>' + o.days[(i + o.first) % 7] + '</th>';
    day.setDate(1 - (day.getDay() - o.first + 7) % 7);
    for (i = 0; i < 42; i++, day.setDate(day.getDate() + 1))
      html += (i % 7 ? '' : '</tr><tr>') + '<td data-d=""' + day.getTime() + '"" style=""' + (day.getMonth() == m ? '' : 'opacity:.5;') + (+day == +picked ? 'font-weight:bold' : '') + '"">' + day.getDate() + '</td>';
    cal.innerHTML = html + '</tr></table>';
  };
  cal.onclick = function (e) {
    var k = e.target.getAttribute('data-k'), d = e.target.getAttribute('data-d');
    if (k) show(+k);
    if (d) { box.value = format(new Date(+d)); cal.parentNode.removeChild(cal); }
  };
  show(picked.getFullYear() * 12 + picked.getMonth());
}";

        /// <summary>
        /// The date as it stands in the text box.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string Text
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
            // Kept in view state, so a value set in markup or code survives postbacks. When
            // nothing is stored, the getter returns "es-ES".
            get { return (string)ViewState["RegionalCode"] ?? "es-ES"; }
            set { ViewState["RegionalCode"] = value; }
        }

        /// <summary>
        /// .NET format in which a picked date is written: the short date of RegionalCode.
        /// </summary>
        protected virtual string DateFormat
        {
            // For a pattern such as dd/MM/yyyy, the script turns dd into the day padded to two
            // digits, MM into the month number and yyyy into the four-digit year. Each "/" is
            // written as the culture's DateSeparator.
            get { return Culture.DateTimeFormat.ShortDatePattern; }
        }

        protected System.Globalization.CultureInfo Culture
        {
            // A new CultureInfo is built from the current RegionalCode on every read, so a changed
            // RegionalCode takes effect the next time the control renders.
            get { return System.Globalization.CultureInfo.CreateSpecificCulture(RegionalCode); }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            System.Globalization.DateTimeFormatInfo f = Culture.DateTimeFormat;
            // Registered under the DatePicker type and the key "DatePicker_toggle", so the
            // function is written to the page once however many pickers it holds. Each picker's
            // own settings travel in its onclick call instead.
            Page.ClientScript.RegisterClientScriptBlock(typeof(DatePicker), "DatePicker_toggle", Script, true);
            // The script reads this object's keys. MMM, MMMM, ddd and dddd are named after the
            // format tokens they fill, and a g prefix selects the genitive month names, which the
            // script uses when the format also has a d or dd day number. days holds the shortest
            // names for the week header, and sep replaces each "/" of the format. first is the
            // DayOfWeek value, numbered from Sunday as 0 like the browser's getDay, so the header
            // and grid start on the culture's first day. The client id goes inside single quotes.
            image.Attributes["onclick"] = "DatePicker_toggle(this, '" + textBox.ClientID + "', " + new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new
            {
                format = DateFormat, sep = f.DateSeparator, first = (int)f.FirstDayOfWeek, days = f.ShortestDayNames, ddd = f.AbbreviatedDayNames, dddd = f.DayNames,
                MMM = f.AbbreviatedMonthNames, MMMM = f.MonthNames, gMMM = f.AbbreviatedMonthGenitiveNames, gMMMM = f.MonthGenitiveNames
            }) + ");";
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from adding the box and the image twice. The
            // image follows the box, and the calendar is inserted right after the image.
            Controls.Clear();
            Controls.Add(textBox);
            Controls.Add(image);
        }
    }

    /// <summary>
    /// Designer that gives the picker's smart tag one action list, built on the first request and
    /// returned unchanged afterwards.
    /// </summary>
    public class DatePickerDesigner : CompositeControlDesigner
    {
        DesignerActionListCollection _ActionLists = null;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    // Component is the DatePicker being designed; the cast fails for any other
                    // component type.
                    DatePicker datePicker = (DatePicker)Component;
                    _ActionLists.Add(new DatePickerActions(datePicker));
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
        /// Returns an empty collection, so this list adds no entries to the smart tag.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection collection = new DesignerActionItemCollection();
            return collection;
        }

        /// <summary>
        /// Looks up a property of the picker by name through TypeDescriptor, and throws
        /// ArgumentException when the picker has no property of that name.
        /// </summary>
        PropertyDescriptor GetProperty(string propertyName)
        {
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this.ctlDatePicker)[propertyName];

            if (prop == null)
                throw new ArgumentException("Incorrect property name", propertyName);
            else
                return prop;
        }
    }
}

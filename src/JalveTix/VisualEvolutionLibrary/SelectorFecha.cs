using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Date field whose date format is given in the strftime style ("%d/%m/%Y").
    /// </summary>
    [Designer(typeof(SelectorFechaDesigner))]
    [ToolboxData("<{0}:SelectorFecha runat=server></{0}:SelectorFecha>")]
    [ToolboxBitmap(typeof(Calendar))]
    public class SelectorFecha : DatePicker
    {
        /// <summary>
        /// Codes of the format after "%" and the .NET custom format each stands for.
        /// </summary>
        private static readonly Dictionary<char, string> Codes = new Dictionary<char, string>
        {
            { 'd', "dd" }, { 'e', "%d" }, { 'm', "MM" }, { 'Y', "yyyy" }, { 'y', "yy" },
            { 'H', "HH" }, { 'M', "mm" }, { 'S', "ss" },
            { 'b', "MMM" }, { 'B', "MMMM" }, { 'a', "ddd" }, { 'A', "dddd" }, { '%', "\\%" }
        };

        [Category("Evolution")]
        [DefaultValue("%d/%m/%Y")]
        [Localizable(true)]
        public string FormatoFecha
        {
            get { return (string)ViewState["FormatoFecha"] ?? "%d/%m/%Y"; }
            set { ViewState["FormatoFecha"] = value; }
        }

        /// <summary>
        /// The date as the page culture writes it (what a customer field gives and reads back);
        /// the box shows it in FormatoFecha and reads it with or without the leading zero of the day
        /// and month. Text that is no date passes as it stands.
        /// </summary>
        public override string Text
        {
            get
            {
                DateTime date;
                string[] formats = { DateFormat, Regex.Replace(DateFormat, "(?<!d)dd(?!d)|(?<!M)MM(?!M)", m => m.Value.Substring(1)) };
                return DateTime.TryParseExact(base.Text, formats, Culture, System.Globalization.DateTimeStyles.None, out date) ? date.ToString() : base.Text;
            }
            set
            {
                DateTime date;
                base.Text = DateTime.TryParse(value, out date) ? date.ToString(DateFormat, Culture) : value;
            }
        }

        protected override string DateFormat
        {
            get { return ToDateTimeFormat(FormatoFecha); }
        }

        /// <summary>
        /// Turns a strftime-style format into a .NET custom date format: each known code becomes
        /// its .NET specifier and every other character stays literal ("%d/%m/%Y" gives
        /// "dd\/MM\/yyyy").
        /// </summary>
        internal static string ToDateTimeFormat(string formatoFecha)
        {
            StringBuilder format = new StringBuilder();
            for (int i = 0; i < formatoFecha.Length; i++)
            {
                string code;
                if (formatoFecha[i] == '%' && i + 1 < formatoFecha.Length && Codes.TryGetValue(formatoFecha[i + 1], out code))
                {
                    format.Append(code);
                    i++;
                }
                else
                {
                    format.Append('\\').Append(formatoFecha[i]);
                }
            }
            return format.ToString();
        }
    }
}

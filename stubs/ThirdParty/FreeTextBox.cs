// Stand-in for FreeTextBoxControls' FreeTextBox and its two enums, which the package registry does not serve:
// a multi-line text box (a plain <textarea> holding the HTML text) that keeps the editor settings the code sets.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
    public enum ToolbarStyleConfiguration
    {
        Office2000
    }

    public enum BreakMode
    {
        LineBreak
    }

    public class FreeTextBox : TextBox
    {
        public FreeTextBox()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public bool EnableHtmlMode { get { return (bool?)ViewState["EnableHtmlMode"] ?? false; } set { ViewState["EnableHtmlMode"] = value; } }

        public string Language { get { return (string)ViewState["Language"] ?? string.Empty; } set { ViewState["Language"] = value; } }

        public ToolbarStyleConfiguration ToolbarStyleConfiguration { get { return (ToolbarStyleConfiguration?)ViewState["ToolbarStyleConfiguration"] ?? ToolbarStyleConfiguration.Office2000; } set { ViewState["ToolbarStyleConfiguration"] = value; } }

        public bool ToolbarBackgroundImage { get { return (bool?)ViewState["ToolbarBackgroundImage"] ?? false; } set { ViewState["ToolbarBackgroundImage"] = value; } }

        public bool UseToolbarBackGroundImage { get { return (bool?)ViewState["UseToolbarBackGroundImage"] ?? false; } set { ViewState["UseToolbarBackGroundImage"] = value; } }

        public BreakMode BreakMode { get { return (BreakMode?)ViewState["BreakMode"] ?? BreakMode.LineBreak; } set { ViewState["BreakMode"] = value; } }

        public string[] FontFacesMenuList { get { return (string[])ViewState["FontFacesMenuList"] ?? new string[0]; } set { ViewState["FontFacesMenuList"] = value; } }

        public string[] FontFacesMenuNames { get { return (string[])ViewState["FontFacesMenuNames"] ?? new string[0]; } set { ViewState["FontFacesMenuNames"] = value; } }

        public bool EnableToolbars { get { return (bool?)ViewState["EnableToolbars"] ?? false; } set { ViewState["EnableToolbars"] = value; } }

        /// <summary>
        /// Buttons separated by commas, groups by pipes, toolbars by semicolons.
        /// </summary>
        public string ToolbarLayout { get { return (string)ViewState["ToolbarLayout"] ?? string.Empty; } set { ViewState["ToolbarLayout"] = value; } }

        /// <summary>
        /// The edited HTML text.
        /// </summary>
        public string Xhtml { get { return Text; } }
    }
}

// Stand-in for CKEditor.NET's CKEditorControl, which the package registry does not serve: a multi-line text
// box (a plain <textarea>; the posted HTML text goes through TextBox's own postback handling) that keeps the
// editor settings the code sets.
using System.Web.UI.WebControls;

namespace CKEditor.NET
{
    public class CKEditorControl : TextBox
    {
        public CKEditorControl()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Language { get { return (string)ViewState["Language"] ?? string.Empty; } set { ViewState["Language"] = value; } }

        public string BasePath { get { return (string)ViewState["BasePath"] ?? string.Empty; } set { ViewState["BasePath"] = value; } }

        public string Skin { get { return (string)ViewState["Skin"] ?? string.Empty; } set { ViewState["Skin"] = value; } }

        public string FontNames { get { return (string)ViewState["FontNames"] ?? string.Empty; } set { ViewState["FontNames"] = value; } }

        /// <summary>
        /// The toolbar set's name ("" for none).
        /// </summary>
        public string Toolbar { get { return (string)ViewState["Toolbar"] ?? string.Empty; } set { ViewState["Toolbar"] = value; } }

        public bool ScaytAutoStartup { get { return (bool?)ViewState["ScaytAutoStartup"] ?? false; } set { ViewState["ScaytAutoStartup"] = value; } }

        public bool ToolbarCanCollapse { get { return (bool?)ViewState["ToolbarCanCollapse"] ?? false; } set { ViewState["ToolbarCanCollapse"] = value; } }

        public bool DisableNativeSpellChecker { get { return (bool?)ViewState["DisableNativeSpellChecker"] ?? false; } set { ViewState["DisableNativeSpellChecker"] = value; } }
    }
}

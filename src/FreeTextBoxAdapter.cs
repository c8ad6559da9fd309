using System.Web.UI;
using FreeTextBoxControls;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Configuration;
using System.Threading;
using JalveTix.VisualEvolutionLibrary;

#region Proveedor de editor WYSIWYG FreeTextBox
/// <summary>
/// Wraps a FreeTextBox so the host can set its text, size, colour and toolbars without depending on
/// the control directly.
/// </summary>
internal sealed class PlainTextBody : IBodyEditor
{
    FreeTextBox _fck;

    internal PlainTextBody()
    {
        // Font menu entries come from an optional fontFaces configuration section; each key is
        // used as both the font list and the shown name.
        NameValueCollection fontFaces = (NameValueCollection)ConfigurationManager.GetSection("fontFaces");

        _fck = new FreeTextBoxControls.FreeTextBox()
        {
            ID = "fck",
            EnableHtmlMode = false,
            Language = Thread.CurrentThread.CurrentCulture.Name,
            ToolbarStyleConfiguration = ToolbarStyleConfiguration.Office2000,
            ToolbarBackgroundImage = false,
            UseToolbarBackGroundImage = false,
            BreakMode = BreakMode.LineBreak,
            Width = Unit.Percentage(100),
            Height = Unit.Pixel(300),
            EnableViewState = true
        };

        if (fontFaces != null)
        {
            _fck.FontFacesMenuList = fontFaces.AllKeys;
            _fck.FontFacesMenuNames = fontFaces.AllKeys;
        }
    }

    public string GetCaption()
    {
        return _fck.Text;
    }

    public void SetCaption(string value)
    {
        _fck.Text = value;
    }

    public Unit GetWidth()
    {
        // Returns the editor height, not its width.
        return _fck.Height;
    }

    public void SetWidth(Unit value)
    {
        _fck.Height = value;
    }

    public Color GetBackColor()
    {
        return _fck.BackColor;
    }

    public void SetBackColor(Color value)
    {
        _fck.BackColor = value;
    }

    /// <summary>
    /// Toolbar strings use commas between buttons, pipes as separators and semicolons between
    /// toolbars.
    /// </summary>
    public void SetToolbarLayout(ToolbarLayouts value)
    {
        switch (value)
        {
            // None hides the toolbars but leaves the last layout string in place.
            case ToolbarLayouts.None:
                _fck.EnableToolbars = false;
                break;
            case ToolbarLayouts.Minimal:
                _fck.EnableToolbars = true;
                _fck.ToolbarLayout = "Bold,Italic,Underline,StrikeThrough,|,ExpandAll,CollapseAll,|,Cleanup,Preview";
                break;
            case ToolbarLayouts.Default:
                _fck.EnableToolbars = true;
                _fck.ToolbarLayout = "clsQuestionText;Cut,Copy,Paste,PasteWord,Bold,Italic,Underline,Strikethrough,SpellCheck,Undo,Redo,Print,Preview,EditImage,AbsolutePosition;Styles,FontName,FontSize,CreateLink,RemoveLink,BulletedList,Bookmark;Symbols,ExpandAll,CollapseAll,ForeColor,BackColor,JustifyLeft,JustifyCenter,JustifyRight,JustifyFull,TableWizard,XHTMLSource,CharacterPicker,HTMLSource,InsertImage,Upload,BackgroundImage;clsAnswerText;Cleanup,Navigate;DeleteTable";
                break;
            case ToolbarLayouts.Full:
                _fck.EnableToolbars = true;
                // The full layout adds the two custom question and answer toolbars after all
                // built-in ones.
                _fck.ToolbarLayout = "all;clsQuestionText;clsAnswerText";
                break;
            case ToolbarLayouts.Email:
                _fck.EnableToolbars = true;
                _fck.ToolbarLayout = "Bold,Italic,Underline,Strikethrough,|,FontName,FontSize,ForeColor,BackColor;JustifyLeft,JustifyCenter,JustifyRight,JustifyFull,|,BulletedList,|,CreateLink,RemoveLink,InsertImage;Cut,Copy,Paste,Undo,Redo,SpellCheck,Print";
                break;
        }
    }

    public Control GetHostControl()
    {
        return _fck;
    }

    public string GetHtmlContent()
    {
        return _fck.Xhtml;
    }
}

#endregion

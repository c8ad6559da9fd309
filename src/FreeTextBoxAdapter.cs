/*
 * Wraps a FreeTextBox control behind IBodyEditor, so callers set text, size, colour and toolbars
 * without touching the control. The constructor builds one configured instance and fills the font
 * menu from the "fontFaces" configuration section when it exists. Every other method reads or
 * writes that same instance, and GetHostControl hands it out for placing on a page.
 */
using System.Web.UI;
using FreeTextBoxControls;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Configuration;
using System.Threading;
using JalveTix.VisualEvolutionLibrary;

#region Proveedor de editor WYSIWYG FreeTextBox
internal sealed class FreeTextBoxBody : IBodyEditor
{
    FreeTextBox _freeTextBox;

    internal FreeTextBoxBody()
    {
        // The section may be missing; the null check further down then leaves the control's own
        // font menus in place.
        NameValueCollection fontFaces = (NameValueCollection)ConfigurationManager.GetSection("fontFaces");

        // Language comes from the culture of the thread running this constructor, so that culture
        // must be set before the editor is created.
        _freeTextBox = new FreeTextBoxControls.FreeTextBox()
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
            // Only the keys are used, both as font values and as shown names; the section's values
            // are ignored.
            _freeTextBox.FontFacesMenuList = fontFaces.AllKeys;
            _freeTextBox.FontFacesMenuNames = fontFaces.AllKeys;
        }
    }

    public string GetCaption()
    {
        // Text is the raw content, while GetHtmlContent returns the control's Xhtml form.
        return _freeTextBox.Text;
    }

    public void SetCaption(string value)
    {
        _freeTextBox.Text = value;
    }

    public Unit GetWidth()
    {
        return _freeTextBox.Height;
    }

    public void SetWidth(Unit value)
    {
        _freeTextBox.Height = value;
    }

    public Color GetBackColor()
    {
        return _freeTextBox.BackColor;
    }

    public void SetBackColor(Color value)
    {
        _freeTextBox.BackColor = value;
    }

    public void SetToolbarLayout(ToolbarLayouts value)
    {
        // A value not listed here leaves the toolbar settings as they were; None only turns
        // toolbars off and keeps any earlier layout string.
        switch (value)
        {
            case ToolbarLayouts.None:
                _freeTextBox.EnableToolbars = false;
                break;
            case ToolbarLayouts.Minimal:
                _freeTextBox.EnableToolbars = true;
                // FreeTextBox parses this string: commas separate buttons, '|' adds a separator
                // and ';' starts a new toolbar.
                _freeTextBox.ToolbarLayout = "Bold,Italic,Underline,StrikeThrough,|,ExpandAll,CollapseAll,|,Cleanup,Preview";
                break;
            case ToolbarLayouts.Default:
                _freeTextBox.EnableToolbars = true;
                _freeTextBox.ToolbarLayout = "clsQuestionText;Cut,Copy,Paste,PasteWord,Bold,Italic,Underline,Strikethrough,SpellCheck,Undo,Redo,Print,Preview,EditImage,AbsolutePosition;Styles,FontName,FontSize,CreateLink,RemoveLink,BulletedList,Bookmark;Symbols,ExpandAll,CollapseAll,ForeColor,BackColor,JustifyLeft,JustifyCenter,JustifyRight,JustifyFull,TableWizard,XHTMLSource,CharacterPicker,HTMLSource,InsertImage,Upload,BackgroundImage;clsAnswerText;Cleanup,Navigate;DeleteTable";
                break;
            case ToolbarLayouts.Full:
                _freeTextBox.EnableToolbars = true;
                _freeTextBox.ToolbarLayout = "all;clsQuestionText;clsAnswerText";
                break;
            case ToolbarLayouts.Email:
                _freeTextBox.EnableToolbars = true;
                _freeTextBox.ToolbarLayout = "Bold,Italic,Underline,Strikethrough,|,FontName,FontSize,ForeColor,BackColor;JustifyLeft,JustifyCenter,JustifyRight,JustifyFull,|,BulletedList,|,CreateLink,RemoveLink,InsertImage;Cut,Copy,Paste,Undo,Redo,SpellCheck,Print";
                break;
        }
    }

    public Control GetHostControl()
    {
        // Returns the wrapped instance itself, so later setter calls still affect the control
        // already placed on the page.
        return _freeTextBox;
    }

    public string GetHtmlContent()
    {
        return _freeTextBox.Xhtml;
    }
}

#endregion

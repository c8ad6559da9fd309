using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.VisualEvolutionLibrary;

using CKEditor.NET;

/// <summary>
/// Wrapper around a CKEditor control
/// </summary>
internal sealed class CkEditorBody : IBodyEditor
{
    #region Object Members

    /// <summary>
    /// internal textbox for CKEditor
    /// </summary>
    private CKEditorControl _textBox;

    #endregion

    #region Constructor

    /// <summary>
    /// default constructor
    /// </summary>
    internal CkEditorBody()
    {
        // The "fonts" config section is optional; when it is absent the cast yields null and the
        // editor keeps its own font list.
        NameValueCollection settings = (NameValueCollection)System.Configuration.ConfigurationManager.GetSection("fonts");
        _textBox = new CKEditorControl()
        {
            ID = "HtmlEditor",
            Language = Thread.CurrentThread.CurrentCulture.Name,
            Width = Unit.Percentage(100),
            Height = Unit.Pixel(300),
            EnableViewState = true,
            ScaytAutoStartup = false,
            ToolbarCanCollapse = false,
            BorderWidth = new Unit(0),
            BasePath = "/JS/CKEditor/",
            Skin = "Moono-Lisa,/JS/CKEditor/skins/Moono-Lisa/",
            DisableNativeSpellChecker = false
        };
        if (settings != null)
        {
            // Each key of the section becomes one entry, joined with ";" as the font list, e.g.
            // keys Arial and Verdana give "Arial;Verdana". Values of the section are not used.
            _textBox.FontNames = String.Join(";", settings.AllKeys);
        }
    }

    #endregion

    #region Get/Set members

    /// <summary>
    /// gets the text of the CKEditor
    /// </summary>
    public string GetCaption()
    {
        return _textBox.Text;
    }

    /// <summary>
    /// sets the text of the CKEditor
    /// </summary>
    public void SetCaption(string value)
    {
        _textBox.Text = value;
    }

    /// <summary>
    /// gets the height of the internal _textBox control
    /// </summary>
    public Unit GetWidth()
    {
        // Despite the method name this reads the Height, not the Width, of the editor.
        return _textBox.Height;
    }

    /// <summary>
    /// sets the height of the internal _textBox control
    /// </summary>
    public void SetWidth(Unit value)
    {
        // Despite the method name this sets the Height of the editor.
        _textBox.Height = value;
    }

    /// <summary>
    /// gets the background colour of the internal _textBox control
    /// </summary>
    public Color GetBackColor()
    {
        return _textBox.BackColor;
    }

    /// <summary>
    /// sets the background colour of the internal _textBox control
    /// </summary>
    public void SetBackColor(Color value)
    {
        _textBox.BackColor = value;
    }

    /// <summary>
    /// sets the toolbar set used by the editor
    /// </summary>
    public void SetToolbarLayout(ToolbarLayouts value)
    {
        // Values outside these cases leave the current toolbar unchanged.
        switch (value)
        {
            case ToolbarLayouts.None:
                // An empty toolbar name shows no toolbar.
                _textBox.Toolbar = string.Empty;
                break;
            case ToolbarLayouts.Minimal:
                _textBox.Toolbar = "Basic";
                break;
            case ToolbarLayouts.Default:
                _textBox.Toolbar = "Standard";
                break;
            case ToolbarLayouts.Full:
                _textBox.Toolbar = "Full";
                break;
            case ToolbarLayouts.Email:
                // Mail formatting: text styles, colours, alignment, lists, links and images.
                _textBox.Toolbar = "Bold|Italic|Underline|Strike|-|TextColor|BGColor|-|JustifyLeft|JustifyCenter|JustifyRight|-|NumberedList|BulletedList|-|Link|Unlink|Image / Font|FontSize";
                break;
        }
    }

    /// <summary>
    /// gets the internal editor control
    /// </summary>
    public Control GetHostControl()
    {
        return _textBox;
    }

    /// <summary>
    /// gets the value of the CKEditor text
    /// </summary>
    public string GetHtmlContent()
    {
        return this._textBox.Text;
    }

    #endregion
}

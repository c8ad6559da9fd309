using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

/// <summary>
/// Generic html control that renders only its opening tag
/// </summary>
internal sealed class PlainHtmlControl : HtmlGenericControl
{
    /// <summary>
    /// Takes the tag as markup, such as "&lt;br /&gt;", and keeps its name ("br").
    /// </summary>
    public PlainHtmlControl(string tag) : base(tag.Trim('<', '/', '>', ' '))
    {
    }

    #region Get/Set methods

    /// <summary>
    /// return empty result this add the placeholder tags so that it doesnt overwrite them
    /// </summary>
    public override string InnerHtml { get { return string.Empty; } set { throw new Exception("Embed Object Controls do not support text, use openTag and closeTag property of the CKEditor"); } }

    /// <summary>
    /// return empty result this add the placeholder tags so that it doesnt overwrite them
    /// </summary>
    public override string InnerText { get { return string.Empty; } set { throw new Exception("Embed Object Controls do not support text, use openTag and closeTag property of the CKEditor"); } }

    #endregion

    #region Overload methods

    /// <summary>
    /// Overload the render method to write only the opening tag with its attributes
    /// </summary>
    /// <param name="writer"></param>
    protected override void Render(HtmlTextWriter writer)
    {
        // Only the opening tag with its attributes is written; no children and no closing tag are
        // emitted, so the caller must write the matching end tag.
        writer.Write("<" + this.TagName);
        // Attributes render with a leading space each, so the tag name and attributes need no
        // extra separator.
        this.Attributes.Render(writer);
        writer.Write(">");
    }

    #endregion
}

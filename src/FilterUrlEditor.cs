/// <summary>
/// Custom UrlEditor class
/// </summary>
internal sealed class FilterUrlEditor : System.Web.UI.Design.UrlEditor
{
    #region Get/Set methods

    /// <summary>
    /// filter for image search
    /// </summary>
    protected override string Filter { get { return "Image Files(*.GIF; *.JPG; *.JPEG; *.BMP; *.PNG)|*.gif;*.jpg;*.jpeg;*.bmp;*.png|All files (*.*)|*.*"; } }

    /// <summary>
    /// caption of the dialogue
    /// </summary>
    protected override string Caption { get { return "Open Image"; } }

    #endregion
}

/*
 * Lists the two ways an email can be presented.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    public enum EmailViewerPresentations
    {
        /// <summary>
        /// Zero, so an unset value means this one.
        /// </summary>
        Viewer,
        Editor
    }
}

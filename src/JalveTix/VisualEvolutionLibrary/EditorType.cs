/*
 * Lists the editor kinds a caller can choose between.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    public enum EditorType
    {
        /// <summary>
        /// Zero, so an unset value means this one.
        /// </summary>
        Default,
        CKEditor
    }
}

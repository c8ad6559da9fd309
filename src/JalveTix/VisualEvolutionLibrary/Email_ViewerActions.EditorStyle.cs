namespace JalveTix.VisualEvolutionLibrary
{
    public partial class Email_ViewerActions
    {
        /// <summary>
        /// CSS class that marks every style of the Email control as set from the designer.
        /// </summary>
        private const string EditorStyle = "editor";
    }
}

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// CSS classes of the email viewer.
    /// </summary>
    internal static class EmailViewerCss
    {
        /// <summary>
        /// Class of the viewer's buttons (open, treated, reply, reply to all, forward).
        /// </summary>
        public const string Button = "btn";
    }
}

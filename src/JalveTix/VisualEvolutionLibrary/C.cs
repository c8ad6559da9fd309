namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// CSS classes of the email viewer.
    /// </summary>
    internal static class C
    {
        /// <summary>
        /// Class of the viewer's buttons (open, treated, reply, reply to all, forward).
        /// </summary>
        public const string c_button = "btn";
    }
}

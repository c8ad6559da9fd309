namespace JalveTix.VisualEvolutionLibrary.I18n
{
    /// <summary>
    /// Localized texts that the action lists use by default.
    /// </summary>
    internal static class DefaultI18n
    {
        /// <summary>
        /// Message of the exception thrown when a control has no property of the given name.
        /// </summary>
        public static string Default_ExceptionMessageProperty
        {
            get { return Localizer.GetString("exWC_MSG_PROP_NOT_FOUND"); }
        }
    }
}

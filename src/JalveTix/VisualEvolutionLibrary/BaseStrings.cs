namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// ViewState keys and argument names of the chat viewer.
    /// </summary>
    internal static class BaseStrings
    {
        public const string IdDocument = "IdDocument";
        public const string Channel = "Channel";
        public const string WebChatPrivateURL = "WebChatPrivateURL";
        public const string RepeatColumns_PropertyValue = "RepeatColumns";
        public const string RepeatDirection_PropertyValue = "RepeatDirection";
        public const string RepeatLayout_PropertyValue = "RepeatLayout";
    }
}

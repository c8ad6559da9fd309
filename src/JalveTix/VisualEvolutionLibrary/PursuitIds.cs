namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// IDs of the email viewer's follow-up buttons (reply, reply to all, forward).
    /// </summary>
    internal static class PursuitIds
    {
        public const string ReplyButton = "ReplyButton";
        public const string ReplyAllButton = "ReplyAllButton";
        public const string ForwardButton = "ForwardButton";
    }
}

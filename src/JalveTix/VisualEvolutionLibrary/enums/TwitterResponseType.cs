namespace JalveTix.VisualEvolutionLibrary.enums
{
    /// <summary>
    /// How Twitter_Editor sends its text: a new tweet (Comment, the default), a reply to the
    /// viewed tweet, a direct message to its author, or a retweet of it.
    /// </summary>
    public enum TwitterResponseType
    {
        Comment,
        ReplyTo,
        DM,
        RT
    }
}

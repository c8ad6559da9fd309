namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Members rise from None to Full; None is zero and is the unset value. Email is the set of
    /// tools for writing a mail.
    /// </summary>
    public enum ToolbarLayouts
    {
        None,
        Minimal,
        Default,
        Full,
        Email
    }
}

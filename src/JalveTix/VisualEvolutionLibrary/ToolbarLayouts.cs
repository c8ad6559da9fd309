namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Members rise from None to Full; None is zero and is the unset value.
    /// </summary>
    public enum ToolbarLayouts
    {
        None,
        Minimal,
        Default,
        Full
    }
}

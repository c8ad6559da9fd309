/// <summary>
/// Keeps a resource key as the base description and resolves it through Localizer.GetString on each
/// read of Description; TypeId returns the attribute's own type.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.All, AllowMultiple=false)]
sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
{
    public LocalizedDescriptionAttribute(string key) : base(key)
    {
    }

    public override string Description
    {
        get
        {
            return JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString(base.Description);
        }
    }

    public override object TypeId
    {
        get
        {
            return typeof(LocalizedDescriptionAttribute);
        }
    }
}

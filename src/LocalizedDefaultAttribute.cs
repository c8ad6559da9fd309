using System;
using System.ComponentModel;
using JalveTix.VisualEvolutionLibrary.I18n;

/// <summary>
/// Default value attribute whose value is localized.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
internal sealed class LocalizedDefaultAttribute : DefaultValueAttribute
{
    #region Constructor

    /// <summary>
    /// creates the attribute with the key of the localized value
    /// </summary>
    public LocalizedDefaultAttribute(string value) : base(value)
    {
    }

    #endregion

    #region Get/Set methods

    /// <summary>
    /// Localizes the default value
    /// </summary>
    public override object Value { get { return Localizer.GetString(Convert.ToString(base.Value)); } }

    /// <summary>
    /// identifies the attribute type
    /// </summary>
    public override object TypeId { get { return typeof(LocalizedDefaultAttribute); } }

    #endregion
}

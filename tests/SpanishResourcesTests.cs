/*
 * Checks the Spanish resource texts. One test reads settings messages and a localized property
 * description under the "es" UI culture. The other confirms that every key the library uses has a
 * non-empty Spanish string. Keys come from regex matches of lookup calls in the src .cs files,
 * from string constants on three key classes, and from the string property names of
 * SpanishResources.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.I18n;
using JalveTix.VisualEvolutionLibrary.Properties;
using JalveTix.VisualEvolutionLibrary.Resources.I18n;
using Xunit;

public class SpanishResourcesTests
{
    [Fact]
    public void SettingsMessagesAndLocalizedDescriptionsComeOutInSpanish()
    {
        // The lookups below read the current thread's UI culture, so it must be set first.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");

        Assert.Equal("El atributo no admite un valor vacío.", Settings.Default.WC_MSG_NO_BLANK_VALUE);
        Assert.Equal("Formato no válido: la clave admite como máximo 40 caracteres.",
            string.Format(Settings.Default.WC_MSG_NO_MAX_LEN_KEY, 40));
        Assert.Equal("Valor del campo oculto.", TypeDescriptor.GetProperties(typeof(HcHiddenField))["Value"].Description);
    }

    [Fact]
    public void EveryKeyTheCodeLooksUpHasSpanishText()
    {
        // Group 1 captures the key passed to Localizer.GetString or L.GetString. Group 2 captures
        // the key in a LocalizedDescription or LocalizedDefault attribute, with or without the
        // Attribute suffix.
        var literal = new Regex(@"(?:\bLocalizer|\bL)\.GetString\(\s*@?""([^""]*)""\s*\)"
            + @"|\bLocalized(?:Description|Default)(?:Attribute)?\(\s*@?""([^""]*)""\s*\)");
        var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        // Walks up from the output folder until a parent holds src/VisualEvolutionLibrary.csproj.
        while (!File.Exists(Path.Combine(root.FullName, "src", "VisualEvolutionLibrary.csproj")))
            root = root.Parent;
        string src = Path.Combine(root.FullName, "src");

        var codeKeys = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
            .SelectMany(f => literal.Matches(File.ReadAllText(f)).Cast<Match>())
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        var constantKeys = new[] { typeof(I18N_Keys), typeof(PursuitTexts), typeof(Localizer) }
            .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            .Where(f => f.IsLiteral && f.FieldType == typeof(string)).Select(f => (string)f.GetRawConstantValue());
        var designerKeys = typeof(SpanishResources).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(string)).Select(p => p.Name);

        var es = new CultureInfo("es");
        var missing = codeKeys.Concat(constantKeys).Concat(designerKeys).Distinct()
            .Where(k => string.IsNullOrEmpty(SpanishResources.ResourceManager.GetString(k, es))).ToList();

        // Requiring more than 400 keys stops a wrong folder or a non-matching regex from passing
        // with nothing checked.
        Assert.True(codeKeys.Count() > 400, "too few keys found under " + src);
        Assert.Empty(missing);
    }
}

/*
 * Returns localized UI strings: Spanish resources for any UI culture whose two-letter language is
 * "es", English resources for every other culture. Spanish lookups fall back to English when the
 * key is missing or empty.
 */
using System.Resources;
using System.Threading;

namespace JalveTix.VisualEvolutionLibrary.I18n
{
    public static class Localizer
    {
        // Keys of the list-item editing action of the customer drop-down lists.
        public const string ctlDropDownListActions = "ctlDropDownListProperties";
        public const string ctlDropDownList_Element_Category = "ctlDropDownListElementsCollection";
        public const string WC_DDLEditItems = "ctlEditDropDownListElements";
        public const string ctlDropDownList_CollEdit_Description = "ctlEditComponentElements";

        public static string GetString(string name)
        {
            // TwoLetterISOLanguageName is "es" for es-ES, es-MX and every other Spanish culture.
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es")
            {
                return GetStringWithResource(Resources.I18n.SpanishResources.ResourceManager, name);
            }

            // Other cultures go straight to English, which returns null for a key it doesn't have.
            return Resources.I18n.EnglishResources.ResourceManager.GetString(name);
        }

        #region Private

        private static string GetStringWithResource(ResourceManager rm, string name)
        {
            // A key that is missing or empty in the Spanish resources is looked up in English
            // instead.
            string localized = rm.GetString(name);

            if (string.IsNullOrEmpty(localized))
                localized = Resources.I18n.EnglishResources.ResourceManager.GetString(name);

            return localized;
        }
        #endregion 
    }
}

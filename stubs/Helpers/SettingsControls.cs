// Stand-in for the maker's designer settings (AspNetHelper.SettingsControls): smart-tag category names
// and the message of a designer's missing-property error.
namespace AspNetHelper
{
    public static class SettingsControls
    {
        public const string sSheetData = "Data";
        public const string sSheetCustomControls = "CustomControls";
        public const string sSheetGrupoConfigControles = "Configuration";
        public const string PROP_NAME_DOES_NOT_EXIST = "The property does not exist.";
    }
}

namespace JalveTix.VisualEvolutionLibrary.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        public const string WC_CATEGORY = "Evolution";
        
        public const string WC_CATEGORY_ACTION = "Action";
        
        public const string WC_CATEGORY_LAYOUT = "Layout";
        
        public const string WC_CATEGORY_STYLES = "Styles";
        
        public readonly string WC_MSG_NUMERIC_VALUE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NUMERIC_VALUE");
        
        public readonly string WC_MSG_NOT_SELECTED_VALUE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NOT_SELECTED_VALUE");
        
        public readonly string WC_DB_ERROR = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DB_ERROR");
        
        public readonly string WC_MSG_NO_BLANK_VALUE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_BLANK_VALUE");
        
        public readonly string WC_NO_DATA = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_NO_DATA");
        
        public readonly string WC_MSG_NO_MAX_LEN = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN");
        
        public readonly string WC_MSG_NO_MAX_LEN_KEY = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_KEY");
        
        public readonly string WC_MSG_DOC_NOT_AVAILABLE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_DOC_NOT_AVAILABLE");
        
        public readonly string WC_MSG_LOAD_CONTROL = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_LOAD_CONTROL");
        
        public readonly string WC_MSG_DATE_FORMAT_ERROR = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_DATE_FORMAT_ERROR");
        
        public readonly string WC_DEST = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DEST");
        
        public readonly string WC_ORIG = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_ORIG");
        
        public readonly string WC_SUBJECT = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_SUBJECT");
        
        public readonly string WC_DATE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DATE");
        
        public readonly string WC_MSG_PROP_NOT_FOUND = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_PROP_NOT_FOUND");
        
        public readonly string WC_MSG_NO_MAX_LEN_EXPRESSION = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_EXPRESSION");
        
        public readonly string WC_MSG_NO_MAX_LEN_EXPRESSION_2 = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_EXPRESSION_2");
        
        public readonly string WC_FORMAT_APPLICATION_VALUE = global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_FORMAT_APPLICATION_VALUE");
    }
}

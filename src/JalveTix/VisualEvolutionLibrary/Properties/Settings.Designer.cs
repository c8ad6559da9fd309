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
        
        public string WC_MSG_NUMERIC_VALUE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NUMERIC_VALUE"); } }
        
        public string WC_MSG_NOT_SELECTED_VALUE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NOT_SELECTED_VALUE"); } }
        
        public string WC_DB_ERROR { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DB_ERROR"); } }
        
        public string WC_MSG_NO_BLANK_VALUE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_BLANK_VALUE"); } }
        
        public string WC_NO_DATA { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_NO_DATA"); } }
        
        public string WC_MSG_NO_MAX_LEN { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN"); } }
        
        public string WC_MSG_NO_MAX_LEN_KEY { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_KEY"); } }
        
        public string WC_MSG_DOC_NOT_AVAILABLE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_DOC_NOT_AVAILABLE"); } }
        
        public string WC_MSG_LOAD_CONTROL { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_LOAD_CONTROL"); } }
        
        public string WC_MSG_DATE_FORMAT_ERROR { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_DATE_FORMAT_ERROR"); } }
        
        public string WC_DEST { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DEST"); } }
        
        public string WC_ORIG { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_ORIG"); } }
        
        public string WC_SUBJECT { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_SUBJECT"); } }
        
        public string WC_DATE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_DATE"); } }
        
        public string WC_MSG_PROP_NOT_FOUND { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_PROP_NOT_FOUND"); } }
        
        public string WC_MSG_NO_MAX_LEN_EXPRESSION { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_EXPRESSION"); } }
        
        public string WC_MSG_NO_MAX_LEN_EXPRESSION_2 { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_MSG_NO_MAX_LEN_EXPRESSION_2"); } }
        
        public string WC_FORMAT_APPLICATION_VALUE { get { return global::JalveTix.VisualEvolutionLibrary.I18n.Localizer.GetString("exWC_FORMAT_APPLICATION_VALUE"); } }
    }
}

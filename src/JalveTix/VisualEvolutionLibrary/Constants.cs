namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Constants of the email action lists: the CSS classes they give the control's styles, and
    /// the resource keys of their headers and categories (read through Localizer.GetString).
    /// </summary>
    internal static class Constants
    {
        public const string CSS_CLASS_MANUAL = "manual";

        public const string HEADER_SERVERS = "ctlPropiedadesSMTP_Editor";
        public const string HEADER_HEADERS = "ctlPropiedadesCabeceras_Editor";
        public const string HEADER_ATTACHMENTS = "ctlPropiedadesAjuntos_Editor";
        public const string HEADER_TEMPLATES = "ctlPropiedadesPlantillas_Editor";
        public const string GROUP_MODIFICATORS = "ctlOtrasPropiedades_Editor";
        public const string HEADER_VALUES = "txtValue";
        public const string GROUP_VALUES = "ctlAttachmentsProperties";
        public const string GROUP_STYLES = "ctlValuesStyles";

        /// <summary>
        /// CSS classes of the Email control and of its panels.
        /// </summary>
        internal static class CssClasses
        {
            public const string Email = "Email";
            public const string Email__AttachPanel = "Email__AttachPanel";
            public const string Email__BodyPanel = "Email__BodyPanel";
            public const string Email__ButtonPanel = "Email__ButtonPanel";
            public const string Email__Editor_ParametersPanel = "Email__Editor_ParametersPanel";
            public const string Email__Editor_ParametersPanelInput = "Email__Editor_ParametersPanelInput";
            public const string Email__HeadersPanelsLabel = "Email__HeadersPanelsLabel";
            public const string Email__HeadersPanelsValue = "Email__HeadersPanelsValue";
            public const string Email__Viewer_DocumentPanel = "Email__Viewer_DocumentPanel";
            public const string Email__Viewer_EmailHeaderPanel = "Email__Viewer_EmailHeaderPanel";
            public const string Email__core = "Email__core";
        }
    }
}

namespace JalveTix.VisualEvolutionLibrary.I18n
{
    /// <summary>
    /// Resource keys of the go-to button and the call-disposition radio list (read through
    /// Localizer.GetString; ADV_PROPERTIES is also the action-list category of the go-to button).
    /// </summary>
    internal static class I18N_Keys
    {
        public const string ADV_PROPERTIES = "ctlGotoButton_Properties";
        public const string BUTTON_FINALIZAR = "txtFinalizar";
        public const string BUTTON_IRA = "txtIr_A";
        public const string CAPTION_EXAMPLE = "txtExample";
        public const string CONTROLPROPERTY_DESC_GOTOBUTTON_DESTINATION = "ctlGotoButton_Destination";
        public const string CONTROLPROPERTY_TEXT = "ctlGotoButton_Text_Desc";
        public const string CP_FINALES = "ctlFinal_RadioButtonList_ST_Finales_DispName";
        public const string CP_TEXTBOTON = "ctlFinal_RadioButtonList_ST_TextoBoton_DispName";
        public const string DESC_FINALES = "ctlFinal_RadioButtonList_Finales_Desc";
        public const string DESC_TEXTBOTON_FINAL = "ctlFinal_RadioButtonList_TextoBoton_Desc";
        public const string HEADER_CONTROLCONFIGURATION = "ctlControlConfiguration";
    }
}

namespace JalveTix.VisualEvolutionLibrary.Resources.I18n {
    // Método generado automáticamente por esta clase gracias a un generador de clases
    // mediante herramientas como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SpanishResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalveTix.VisualEvolutionLibrary.Resources.I18n.es", typeof(SpanishResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///   búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ctBlindCopylDestinationEmailAccounts {
            get {
                return ResourceManager.GetString("ctBlindCopylDestinationEmailAccounts", resourceCulture);
            }
        }
        
        public static string ctCopylDestinationEmailAccounts {
            get {
                return ResourceManager.GetString("ctCopylDestinationEmailAccounts", resourceCulture);
            }
        }
        
        public static string ctl_CatCatalogoTimeZones {
            get {
                return ResourceManager.GetString("ctl_CatCatalogoTimeZones", resourceCulture);
            }
        }
        
        public static string ctlAccountPassword {
            get {
                return ResourceManager.GetString("ctlAccountPassword", resourceCulture);
            }
        }
        
        public static string ctlAdjunto1 {
            get {
                return ResourceManager.GetString("ctlAdjunto1", resourceCulture);
            }
        }
        
        public static string ctlAdjunto2 {
            get {
                return ResourceManager.GetString("ctlAdjunto2", resourceCulture);
            }
        }
        
        public static string ctlAllowAttachmentsAllowedInUserComputer {
            get {
                return ResourceManager.GetString("ctlAllowAttachmentsAllowedInUserComputer", resourceCulture);
            }
        }
        
        public static string ctlAllowEditFrom {
            get {
                return ResourceManager.GetString("ctlAllowEditFrom", resourceCulture);
            }
        }
        
        public static string ctlAllowEditFromToolTip {
            get {
                return ResourceManager.GetString("ctlAllowEditFromToolTip", resourceCulture);
            }
        }
        
        public static string ctlAllowSelectDesignerOrViewer {
            get {
                return ResourceManager.GetString("ctlAllowSelectDesignerOrViewer", resourceCulture);
            }
        }
        
        public static string ctlAllowServerAttechments {
            get {
                return ResourceManager.GetString("ctlAllowServerAttechments", resourceCulture);
            }
        }
        
        public static string ctlAllowServerAttechmentsToolTip {
            get {
                return ResourceManager.GetString("ctlAllowServerAttechmentsToolTip", resourceCulture);
            }
        }
        
        public static string ctlAllowUserAttechments {
            get {
                return ResourceManager.GetString("ctlAllowUserAttechments", resourceCulture);
            }
        }
        
        public static string ctlAllowUserAttechmentsToolTip {
            get {
                return ResourceManager.GetString("ctlAllowUserAttechmentsToolTip", resourceCulture);
            }
        }
        
        public static string ctlAttach {
            get {
                return ResourceManager.GetString("ctlAttach", resourceCulture);
            }
        }
        
        public static string ctlAttachmentFileExtensions {
            get {
                return ResourceManager.GetString("ctlAttachmentFileExtensions", resourceCulture);
            }
        }
        
        public static string ctlAttachmentFileExtensionsToolTip {
            get {
                return ResourceManager.GetString("ctlAttachmentFileExtensionsToolTip", resourceCulture);
            }
        }
        
        public static string ctlAttachmentListInServer {
            get {
                return ResourceManager.GetString("ctlAttachmentListInServer", resourceCulture);
            }
        }
        
        public static string ctlAttachments {
            get {
                return ResourceManager.GetString("ctlAttachments", resourceCulture);
            }
        }
        
        public static string ctlAttachmentsList {
            get {
                return ResourceManager.GetString("ctlAttachmentsList", resourceCulture);
            }
        }
        
        public static string ctlAttachmentsPanelStyle {
            get {
                return ResourceManager.GetString("ctlAttachmentsPanelStyle", resourceCulture);
            }
        }
        
        public static string ctlAttachmentsProperties {
            get {
                return ResourceManager.GetString("ctlAttachmentsProperties", resourceCulture);
            }
        }
        
        public static string ctlAttechmentsUrl {
            get {
                return ResourceManager.GetString("ctlAttechmentsUrl", resourceCulture);
            }
        }
        
        public static string ctlAttechmentsUrlToolTip {
            get {
                return ResourceManager.GetString("ctlAttechmentsUrlToolTip", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_BodyPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_BodyPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_ButtonPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_ButtonPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_ParametersPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_ParametersPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_SendButton_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_SendButton_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_SendButton_Text_Value {
            get {
                return ResourceManager.GetString("ctlBase_Editor_SendButton_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_Templates_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_Templates_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_Templates_ResourcesListText_Value {
            get {
                return ResourceManager.GetString("ctlBase_Editor_Templates_ResourcesListText_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_TemplatesLabel_Text_Value {
            get {
                return ResourceManager.GetString("ctlBase_Editor_TemplatesLabel_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Editor_Text_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Editor_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_ButtonPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_ButtonPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_Header_From_Value {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_Header_From_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_Header_Subject_Value {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_Header_Subject_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_Header_To_Value {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_Header_To_Value", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_HeadersPanelsLabelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_HeadersPanelsLabelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_HeadersPanelsValueStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_HeadersPanelsValueStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBase_Viewer_Viewer_DocumentPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlBase_Viewer_Viewer_DocumentPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlBcc {
            get {
                return ResourceManager.GetString("ctlBcc", resourceCulture);
            }
        }
        
        public static string ctlBodyEmailPanelStyle {
            get {
                return ResourceManager.GetString("ctlBodyEmailPanelStyle", resourceCulture);
            }
        }
        
        public static string ctlButtonPropertiesToMarkDocumentAsTreated {
            get {
                return ResourceManager.GetString("ctlButtonPropertiesToMarkDocumentAsTreated", resourceCulture);
            }
        }
        
        public static string ctlButtonPropertiesToOpenDocument {
            get {
                return ResourceManager.GetString("ctlButtonPropertiesToOpenDocument", resourceCulture);
            }
        }
        
        public static string ctlButtonText {
            get {
                return ResourceManager.GetString("ctlButtonText", resourceCulture);
            }
        }
        
        public static string ctlButtonToMarkDocumentAsTreatedUntreated {
            get {
                return ResourceManager.GetString("ctlButtonToMarkDocumentAsTreatedUntreated", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_BeforeClick {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_BeforeClick", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_Desc {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_Desc", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_idFinal_Desc {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_idFinal_Desc", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_ST_Final_DispName {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_ST_Final_DispName", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_ST_Properties {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_ST_Text_DispName {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_ST_Text_DispName", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_Text_Desc {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_Button_Text_Value {
            get {
                return ResourceManager.GetString("ctlCallDisposition_Button_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_RadioButtonList_BeforeClick {
            get {
                return ResourceManager.GetString("ctlCallDisposition_RadioButtonList_BeforeClick", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_RadioButtonList_Desc {
            get {
                return ResourceManager.GetString("ctlCallDisposition_RadioButtonList_Desc", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_RadioButtonList_Finales_Desc {
            get {
                return ResourceManager.GetString("ctlCallDisposition_RadioButtonList_Finales_Desc", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_RadioButtonList_ST_Finales_DispName {
            get {
                return ResourceManager.GetString("ctlCallDisposition_RadioButtonList_ST_Finales_DispName", resourceCulture);
            }
        }
        
        public static string ctlCallDisposition_RadioButtonList_ST_Properties {
            get {
                return ResourceManager.GetString("ctlCallDisposition_RadioButtonList_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlCanal {
            get {
                return ResourceManager.GetString("ctlCanal", resourceCulture);
            }
        }
        
        public static string ctlCatalogoTimeZones {
            get {
                return ResourceManager.GetString("ctlCatalogoTimeZones", resourceCulture);
            }
        }
        
        public static string ctlCc {
            get {
                return ResourceManager.GetString("ctlCc", resourceCulture);
            }
        }
        
        public static string ctlChannelLabel {
            get {
                return ResourceManager.GetString("ctlChannelLabel", resourceCulture);
            }
        }
        
        public static string ctlChat_DisconnectButton_Text {
            get {
                return ResourceManager.GetString("ctlChat_DisconnectButton_Text", resourceCulture);
            }
        }
        
        public static string ctlChat_DisconnectButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlChat_DisconnectButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlChat_SaveConversationButton_Text {
            get {
                return ResourceManager.GetString("ctlChat_SaveConversationButton_Text", resourceCulture);
            }
        }
        
        public static string ctlChat_SaveConversationButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlChat_SaveConversationButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_SaveConversationVisible_Desc {
            get {
                return ResourceManager.GetString("ctlChat_ST_SaveConversationVisible_Desc", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_SaveConversationVisible_DispName {
            get {
                return ResourceManager.GetString("ctlChat_ST_SaveConversationVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesExtensions_Desc {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesExtensions_Desc", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesExtensions_DispName {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesExtensions_DispName", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesResourcesUrl_Desc {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesResourcesUrl_Desc", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesResourcesUrl_DispName {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesResourcesUrl_DispName", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesSearchSubfolders_Desc {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesSearchSubfolders_Desc", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesSearchSubfolders_DispName {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesSearchSubfolders_DispName", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesVisible_Desc {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesVisible_Desc", resourceCulture);
            }
        }
        
        public static string ctlChat_ST_TemplatesVisible_DispName {
            get {
                return ResourceManager.GetString("ctlChat_ST_TemplatesVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_AtributoCliente_Desc {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_AtributoCliente_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_AtributoCliente_Value {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_AtributoCliente_Value", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_Clave_Desc {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_Clave_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_Clave_Value {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_Clave_Value", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ST_AtributoCliente_DispName {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ST_AtributoCliente_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ST_Clave_DispName {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ST_Clave_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ST_Properties {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ST_ValorDefecto_DispName {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ST_ValorDefecto_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_TextValue_Desc {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_TextValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ValorDefecto_Desc {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ValorDefecto_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ZoneNameClass {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ZoneNameClass", resourceCulture);
            }
        }
        
        public static string ctlControlDatosCliente_ZoneNameClass_Desc {
            get {
                return ResourceManager.GetString("ctlControlDatosCliente_ZoneNameClass_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEditableDatosCliente_ValidatorStyle_Desc {
            get {
                return ResourceManager.GetString("ctlControlEditableDatosCliente_ValidatorStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_EtiquetaAuto_Desc {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_EtiquetaAuto_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_LabelHorizontalAlign_Desc {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_LabelHorizontalAlign_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_LabelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_LabelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_ST_EtiquetaAuto_DispName {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_ST_EtiquetaAuto_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_ST_Properties {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_ST_TextoEtiqueta_DispName {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_ST_TextoEtiqueta_DispName", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_TextoEtiqueta_Desc {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_TextoEtiqueta_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlEtiquetado_ValueStyle_Desc {
            get {
                return ResourceManager.GetString("ctlControlEtiquetado_ValueStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlControlValueAsociatedText {
            get {
                return ResourceManager.GetString("ctlControlValueAsociatedText", resourceCulture);
            }
        }
        
        public static string ctlCouldNotSent {
            get {
                return ResourceManager.GetString("ctlCouldNotSent", resourceCulture);
            }
        }
        
        public static string ctlCreado {
            get {
                return ResourceManager.GetString("ctlCreado", resourceCulture);
            }
        }
        
        public static string ctlCreatedOnLabel {
            get {
                return ResourceManager.GetString("ctlCreatedOnLabel", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_DropDownListControlProperties {
            get {
                return ResourceManager.GetString("ctlCustomerData_DropDownListControlProperties", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_Label_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerData_Label_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_Label_TextValue_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerData_Label_TextValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TextBox_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerData_TextBox_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TextBox_ST_Properties {
            get {
                return ResourceManager.GetString("ctlCustomerData_TextBox_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TextBox_ST_TextBoxType_DispName {
            get {
                return ResourceManager.GetString("ctlCustomerData_TextBox_ST_TextBoxType_DispName", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TextBox_TextBoxType_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerData_TextBox_TextBoxType_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TextBox_TextValue_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerData_TextBox_TextValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TimeZonesListControlProperties {
            get {
                return ResourceManager.GetString("ctlCustomerData_TimeZonesListControlProperties", resourceCulture);
            }
        }
        
        public static string ctlCustomerData_TZ_Null {
            get {
                return ResourceManager.GetString("ctlCustomerData_TZ_Null", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_CustomerColumn_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_CustomerColumn_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_CustomerColumn_Value {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_CustomerColumn_Value", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_DefaultValue_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_DefaultValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_Key_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_Key_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_Key_Value {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_Key_Value", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_ST_CustomerColumn_DispName {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_ST_CustomerColumn_DispName", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_ST_DefaultValue_DispName {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_ST_DefaultValue_DispName", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_ST_Key_DispName {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_ST_Key_DispName", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_ST_Properties {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataControl_TextValue_Desc {
            get {
                return ResourceManager.GetString("ctlCustomerDataControl_TextValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlCustomerDataPanel {
            get {
                return ResourceManager.GetString("ctlCustomerDataPanel", resourceCulture);
            }
        }
        
        public static string ctlDate {
            get {
                return ResourceManager.GetString("ctlDate", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_LabelGroup_RepeatColumns {
            get {
                return ResourceManager.GetString("ctlDatosCliente_LabelGroup_RepeatColumns", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TextBox_Desc {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TextBox_Desc", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TextBox_ST_Properties {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TextBox_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TextBox_ST_TipoTextBox_DispName {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TextBox_ST_TipoTextBox_DispName", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TextBox_TextValue_Desc {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TextBox_TextValue_Desc", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TextBox_TipoTextBox_Desc {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TextBox_TipoTextBox_Desc", resourceCulture);
            }
        }
        
        public static string ctlDatosCliente_TZ_Null {
            get {
                return ResourceManager.GetString("ctlDatosCliente_TZ_Null", resourceCulture);
            }
        }
        
        public static string ctlDestinatario {
            get {
                return ResourceManager.GetString("ctlDestinatario", resourceCulture);
            }
        }
        
        public static string ctlDestinationEmailAccounts {
            get {
                return ResourceManager.GetString("ctlDestinationEmailAccounts", resourceCulture);
            }
        }
        
        public static string ctlDestinationURL {
            get {
                return ResourceManager.GetString("ctlDestinationURL", resourceCulture);
            }
        }
        
        public static string ctlDestinationURLToolTip {
            get {
                return ResourceManager.GetString("ctlDestinationURLToolTip", resourceCulture);
            }
        }
        
        public static string ctlDisconectedClickStart {
            get {
                return ResourceManager.GetString("ctlDisconectedClickStart", resourceCulture);
            }
        }
        
        public static string ctlDocumentInformationPanel {
            get {
                return ResourceManager.GetString("ctlDocumentInformationPanel", resourceCulture);
            }
        }
        
        public static string ctlDocumentNotAvailable {
            get {
                return ResourceManager.GetString("ctlDocumentNotAvailable", resourceCulture);
            }
        }
        
        public static string ctlDocumentNotAvailabletoGestion {
            get {
                return ResourceManager.GetString("ctlDocumentNotAvailabletoGestion", resourceCulture);
            }
        }
        
        public static string ctlDocumentProperties {
            get {
                return ResourceManager.GetString("ctlDocumentProperties", resourceCulture);
            }
        }
        
        public static string ctlDocumentProperties_Summary {
            get {
                return ResourceManager.GetString("ctlDocumentProperties_Summary", resourceCulture);
            }
        }
        
        public static string ctlDocumentProperties_TreatedButton {
            get {
                return ResourceManager.GetString("ctlDocumentProperties_TreatedButton", resourceCulture);
            }
        }
        
        public static string ctlDocumentSubject {
            get {
                return ResourceManager.GetString("ctlDocumentSubject", resourceCulture);
            }
        }
        
        public static string ctlDocumentSummaryErrorchargin {
            get {
                return ResourceManager.GetString("ctlDocumentSummaryErrorchargin", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_DocumentHeadersVisible_Desc {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_DocumentHeadersVisible_Desc", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_DocumentPropertiesVisible_Desc {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_DocumentPropertiesVisible_Desc", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_OpenButton_Desc {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_OpenButton_Desc", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_OpenButton_Text_Value {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_OpenButton_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_SendEnabled_Desc {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_SendEnabled_Desc", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_TreatedButton_Desc {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_TreatedButton_Desc", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_TreatedButton_SetAsNotTreatedText_Value {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_TreatedButton_SetAsNotTreatedText_Value", resourceCulture);
            }
        }
        
        public static string ctlDocumentViewerBase_TreatedButton_SetAsTreatedText_Value {
            get {
                return ResourceManager.GetString("ctlDocumentViewerBase_TreatedButton_SetAsTreatedText_Value", resourceCulture);
            }
        }
        
        public static string ctlDropDownListElementsCollection {
            get {
                return ResourceManager.GetString("ctlDropDownListElementsCollection", resourceCulture);
            }
        }
        
        public static string ctlDropDownListProperties {
            get {
                return ResourceManager.GetString("ctlDropDownListProperties", resourceCulture);
            }
        }
        
        public static string ctlDropDownListToShowCustomerData {
            get {
                return ResourceManager.GetString("ctlDropDownListToShowCustomerData", resourceCulture);
            }
        }
        
        public static string ctlDropDownListToShowCustomerTimeZone {
            get {
                return ResourceManager.GetString("ctlDropDownListToShowCustomerTimeZone", resourceCulture);
            }
        }
        
        public static string ctlEditableCustomerDataControl_ValidatorStyle_Desc {
            get {
                return ResourceManager.GetString("ctlEditableCustomerDataControl_ValidatorStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlEditarTextoBotonAbrir {
            get {
                return ResourceManager.GetString("ctlEditarTextoBotonAbrir", resourceCulture);
            }
        }
        
        public static string ctlEditarTextoEtiquetaTO {
            get {
                return ResourceManager.GetString("ctlEditarTextoEtiquetaTO", resourceCulture);
            }
        }
        
        public static string ctlEditComponentElements {
            get {
                return ResourceManager.GetString("ctlEditComponentElements", resourceCulture);
            }
        }
        
        public static string ctlEditDropDownListElements {
            get {
                return ResourceManager.GetString("ctlEditDropDownListElements", resourceCulture);
            }
        }
        
        public static string ctlEditLabels {
            get {
                return ResourceManager.GetString("ctlEditLabels", resourceCulture);
            }
        }
        
        public static string ctlEditOpenButtonText {
            get {
                return ResourceManager.GetString("ctlEditOpenButtonText", resourceCulture);
            }
        }
        
        public static string ctlEditPropertiesOf {
            get {
                return ResourceManager.GetString("ctlEditPropertiesOf", resourceCulture);
            }
        }
        
        public static string ctlEditTreatedButtonText {
            get {
                return ResourceManager.GetString("ctlEditTreatedButtonText", resourceCulture);
            }
        }
        
        public static string ctlEditUntreatedButtonText {
            get {
                return ResourceManager.GetString("ctlEditUntreatedButtonText", resourceCulture);
            }
        }
        
        public static string ctlElementsToShowinComponent {
            get {
                return ResourceManager.GetString("ctlElementsToShowinComponent", resourceCulture);
            }
        }
        
        public static string ctlEmailBody {
            get {
                return ResourceManager.GetString("ctlEmailBody", resourceCulture);
            }
        }
        
        public static string ctlEmailEditorViewer {
            get {
                return ResourceManager.GetString("ctlEmailEditorViewer", resourceCulture);
            }
        }
        
        public static string ctlEmailViewProperties {
            get {
                return ResourceManager.GetString("ctlEmailViewProperties", resourceCulture);
            }
        }
        
        public static string ctlEnableSubject {
            get {
                return ResourceManager.GetString("ctlEnableSubject", resourceCulture);
            }
        }
        
        public static string ctlEnableSubjectToolTip {
            get {
                return ResourceManager.GetString("ctlEnableSubjectToolTip", resourceCulture);
            }
        }
        
        public static string ctlEnviado {
            get {
                return ResourceManager.GetString("ctlEnviado", resourceCulture);
            }
        }
        
        public static string ctlErrorAttachingImage {
            get {
                return ResourceManager.GetString("ctlErrorAttachingImage", resourceCulture);
            }
        }
        
        public static string ctlErrorCargandoChat {
            get {
                return ResourceManager.GetString("ctlErrorCargandoChat", resourceCulture);
            }
        }
        
        public static string ctlErrorCargandoChatFaltanPropiedades {
            get {
                return ResourceManager.GetString("ctlErrorCargandoChatFaltanPropiedades", resourceCulture);
            }
        }
        
        public static string ctlErrorCargandoChatViewer {
            get {
                return ResourceManager.GetString("ctlErrorCargandoChatViewer", resourceCulture);
            }
        }
        
        public static string ctlErrorCargandoTwitter {
            get {
                return ResourceManager.GetString("ctlErrorCargandoTwitter", resourceCulture);
            }
        }
        
        public static string ctlErrorChargeDocument {
            get {
                return ResourceManager.GetString("ctlErrorChargeDocument", resourceCulture);
            }
        }
        
        public static string ctlErrorFrom {
            get {
                return ResourceManager.GetString("ctlErrorFrom", resourceCulture);
            }
        }
        
        public static string ctlErrorGeneratingContact {
            get {
                return ResourceManager.GetString("ctlErrorGeneratingContact", resourceCulture);
            }
        }
        
        public static string ctlErrorGeneratingOutgoingContact {
            get {
                return ResourceManager.GetString("ctlErrorGeneratingOutgoingContact", resourceCulture);
            }
        }
        
        public static string ctlErrorLoadingEmailViewerControl {
            get {
                return ResourceManager.GetString("ctlErrorLoadingEmailViewerControl", resourceCulture);
            }
        }
        
        public static string ctlErrorParsing {
            get {
                return ResourceManager.GetString("ctlErrorParsing", resourceCulture);
            }
        }
        
        public static string ctlErrorParsingDate {
            get {
                return ResourceManager.GetString("ctlErrorParsingDate", resourceCulture);
            }
        }
        
        public static string ctlErrorSending {
            get {
                return ResourceManager.GetString("ctlErrorSending", resourceCulture);
            }
        }
        
        public static string ctlErrorSMTp {
            get {
                return ResourceManager.GetString("ctlErrorSMTp", resourceCulture);
            }
        }
        
        public static string ctlErrorSubject {
            get {
                return ResourceManager.GetString("ctlErrorSubject", resourceCulture);
            }
        }
        
        public static string ctlErrorTo {
            get {
                return ResourceManager.GetString("ctlErrorTo", resourceCulture);
            }
        }
        
        public static string ctlFile {
            get {
                return ResourceManager.GetString("ctlFile", resourceCulture);
            }
        }
        
        public static string ctlFileWithMailSignature {
            get {
                return ResourceManager.GetString("ctlFileWithMailSignature", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_BeforeClick {
            get {
                return ResourceManager.GetString("ctlFinal_Button_BeforeClick", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_Desc {
            get {
                return ResourceManager.GetString("ctlFinal_Button_Desc", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_idFinal_Desc {
            get {
                return ResourceManager.GetString("ctlFinal_Button_idFinal_Desc", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_ST_Properties {
            get {
                return ResourceManager.GetString("ctlFinal_Button_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_ST_Text_DispName {
            get {
                return ResourceManager.GetString("ctlFinal_Button_ST_Text_DispName", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_Text_Desc {
            get {
                return ResourceManager.GetString("ctlFinal_Button_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlFinal_Button_Text_Value {
            get {
                return ResourceManager.GetString("ctlFinal_Button_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlFinal_RadioButtonList_Desc {
            get {
                return ResourceManager.GetString("ctlFinal_RadioButtonList_Desc", resourceCulture);
            }
        }
        
        public static string ctlFinal_RadioButtonList_Finales_Desc {
            get {
                return ResourceManager.GetString("ctlFinal_RadioButtonList_Finales_Desc", resourceCulture);
            }
        }
        
        public static string ctlFinal_RadioButtonList_ST_Finales_DispName {
            get {
                return ResourceManager.GetString("ctlFinal_RadioButtonList_ST_Finales_DispName", resourceCulture);
            }
        }
        
        public static string ctlFinal_RadioButtonList_ST_Properties {
            get {
                return ResourceManager.GetString("ctlFinal_RadioButtonList_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlForward {
            get {
                return ResourceManager.GetString("ctlForward", resourceCulture);
            }
        }
        
        public static string ctlFrom {
            get {
                return ResourceManager.GetString("ctlFrom", resourceCulture);
            }
        }
        
        public static string ctlFromLabel {
            get {
                return ResourceManager.GetString("ctlFromLabel", resourceCulture);
            }
        }
        
        public static string ctlFromToolTip {
            get {
                return ResourceManager.GetString("ctlFromToolTip", resourceCulture);
            }
        }
        
        public static string ctlGen_CellPadding_Desc {
            get {
                return ResourceManager.GetString("ctlGen_CellPadding_Desc", resourceCulture);
            }
        }
        
        public static string ctlGen_CellSpacing_Desc {
            get {
                return ResourceManager.GetString("ctlGen_CellSpacing_Desc", resourceCulture);
            }
        }
        
        public static string ctlGen_RepeatColumns_Desc {
            get {
                return ResourceManager.GetString("ctlGen_RepeatColumns_Desc", resourceCulture);
            }
        }
        
        public static string ctlGen_RepeatDirection_Desc {
            get {
                return ResourceManager.GetString("ctlGen_RepeatDirection_Desc", resourceCulture);
            }
        }
        
        public static string ctlGen_RepeatLayout_Desc {
            get {
                return ResourceManager.GetString("ctlGen_RepeatLayout_Desc", resourceCulture);
            }
        }
        
        public static string ctlGotoButton_Desc {
            get {
                return ResourceManager.GetString("ctlGotoButton_Desc", resourceCulture);
            }
        }
        
        public static string ctlGotoButton_Destination {
            get {
                return ResourceManager.GetString("ctlGotoButton_Destination", resourceCulture);
            }
        }
        
        public static string ctlGotoButton_Properties {
            get {
                return ResourceManager.GetString("ctlGotoButton_Properties", resourceCulture);
            }
        }
        
        public static string ctlHcButton_Text_Desc {
            get {
                return ResourceManager.GetString("ctlHcButton_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcButton_Visible_Desc {
            get {
                return ResourceManager.GetString("ctlHcButton_Visible_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_SetAsNotTreatedText_Desc {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_SetAsNotTreatedText_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_SetAsNotTreatedText_Value {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_SetAsNotTreatedText_Value", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_SetAsTreatedText_Desc {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_SetAsTreatedText_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_SetAsTreatedText_Value {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_SetAsTreatedText_Value", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_Text_Desc {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTreatedButton_Visible_Desc {
            get {
                return ResourceManager.GetString("ctlHcTreatedButton_Visible_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTwitter_Editor_Headers_Desc {
            get {
                return ResourceManager.GetString("ctlHcTwitter_Editor_Headers_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTwitter_Editor_SendButton_Desc {
            get {
                return ResourceManager.GetString("ctlHcTwitter_Editor_SendButton_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTwitter_Editor_Templates_Desc {
            get {
                return ResourceManager.GetString("ctlHcTwitter_Editor_Templates_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTwitter_Editor_Text_Desc {
            get {
                return ResourceManager.GetString("ctlHcTwitter_Editor_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlHcTwitter_Editor_TwitterTokens_Desc {
            get {
                return ResourceManager.GetString("ctlHcTwitter_Editor_TwitterTokens_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderAndContentProperties {
            get {
                return ResourceManager.GetString("ctlHeaderAndContentProperties", resourceCulture);
            }
        }
        
        public static string ctlHeaderBase_From_Desc {
            get {
                return ResourceManager.GetString("ctlHeaderBase_From_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderBase_From_Value {
            get {
                return ResourceManager.GetString("ctlHeaderBase_From_Value", resourceCulture);
            }
        }
        
        public static string ctlHeaderInput_Enabled_Desc {
            get {
                return ResourceManager.GetString("ctlHeaderInput_Enabled_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderInput_Label_Desc {
            get {
                return ResourceManager.GetString("ctlHeaderInput_Label_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderInput_Text_Desc {
            get {
                return ResourceManager.GetString("ctlHeaderInput_Text_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderInput_Visible_Desc {
            get {
                return ResourceManager.GetString("ctlHeaderInput_Visible_Desc", resourceCulture);
            }
        }
        
        public static string ctlHeaderViewerPanelStyle {
            get {
                return ResourceManager.GetString("ctlHeaderViewerPanelStyle", resourceCulture);
            }
        }
        
        public static string ctlHeightMailEditionZone {
            get {
                return ResourceManager.GetString("ctlHeightMailEditionZone", resourceCulture);
            }
        }
        
        public static string ctlHeightMailViewingEditingArea {
            get {
                return ResourceManager.GetString("ctlHeightMailViewingEditingArea", resourceCulture);
            }
        }
        
        public static string ctlIgnoring {
            get {
                return ResourceManager.GetString("ctlIgnoring", resourceCulture);
            }
        }
        
        public static string ctlIncludeSubFolders {
            get {
                return ResourceManager.GetString("ctlIncludeSubFolders", resourceCulture);
            }
        }
        
        public static string ctlIncludeSubFoldersToolTip {
            get {
                return ResourceManager.GetString("ctlIncludeSubFoldersToolTip", resourceCulture);
            }
        }
        
        public static string ctlIncludeTemplatesSubFolders {
            get {
                return ResourceManager.GetString("ctlIncludeTemplatesSubFolders", resourceCulture);
            }
        }
        
        public static string ctlIncludeTemplatesSubFoldersToolTip {
            get {
                return ResourceManager.GetString("ctlIncludeTemplatesSubFoldersToolTip", resourceCulture);
            }
        }
        
        public static string ctlIsNotEmail {
            get {
                return ResourceManager.GetString("ctlIsNotEmail", resourceCulture);
            }
        }
        
        public static string ctlLabeledControl_AutoLabel_Desc {
            get {
                return ResourceManager.GetString("ctlLabeledControl_AutoLabel_Desc", resourceCulture);
            }
        }
        
        public static string ctlLabeledControl_ST_AutoLabel_DispName {
            get {
                return ResourceManager.GetString("ctlLabeledControl_ST_AutoLabel_DispName", resourceCulture);
            }
        }
        
        public static string ctlLabeledControl_ST_Properties {
            get {
                return ResourceManager.GetString("ctlLabeledControl_ST_Properties", resourceCulture);
            }
        }
        
        public static string ctlLabelsStyle {
            get {
                return ResourceManager.GetString("ctlLabelsStyle", resourceCulture);
            }
        }
        
        public static string ctlMailContent {
            get {
                return ResourceManager.GetString("ctlMailContent", resourceCulture);
            }
        }
        
        public static string ctlMailContentPanel {
            get {
                return ResourceManager.GetString("ctlMailContentPanel", resourceCulture);
            }
        }
        
        public static string ctlMailheadersProperties {
            get {
                return ResourceManager.GetString("ctlMailheadersProperties", resourceCulture);
            }
        }
        
        public static string ctlMailInHTMLToolTip {
            get {
                return ResourceManager.GetString("ctlMailInHTMLToolTip", resourceCulture);
            }
        }
        
        public static string ctlMailIsHTML {
            get {
                return ResourceManager.GetString("ctlMailIsHTML", resourceCulture);
            }
        }
        
        public static string ctlMailSMTPServerProperties {
            get {
                return ResourceManager.GetString("ctlMailSMTPServerProperties", resourceCulture);
            }
        }
        
        public static string ctlMailSubject {
            get {
                return ResourceManager.GetString("ctlMailSubject", resourceCulture);
            }
        }
        
        public static string ctlMailUser {
            get {
                return ResourceManager.GetString("ctlMailUser", resourceCulture);
            }
        }
        
        public static string ctlMailUserPassword {
            get {
                return ResourceManager.GetString("ctlMailUserPassword", resourceCulture);
            }
        }
        
        public static string ctlMarkAsTreated {
            get {
                return ResourceManager.GetString("ctlMarkAsTreated", resourceCulture);
            }
        }
        
        public static string ctlMarkAsUntreated {
            get {
                return ResourceManager.GetString("ctlMarkAsUntreated", resourceCulture);
            }
        }
        
        public static string ctlMarkContactTreated {
            get {
                return ResourceManager.GetString("ctlMarkContactTreated", resourceCulture);
            }
        }
        
        public static string ctlNoFilesAllowedInServer {
            get {
                return ResourceManager.GetString("ctlNoFilesAllowedInServer", resourceCulture);
            }
        }
        
        public static string ctlNoInformationTwitterDocument {
            get {
                return ResourceManager.GetString("ctlNoInformationTwitterDocument", resourceCulture);
            }
        }
        
        public static string ctlNoTemplatesAvailables {
            get {
                return ResourceManager.GetString("ctlNoTemplatesAvailables", resourceCulture);
            }
        }
        
        public static string ctlOpenButtonTexts {
            get {
                return ResourceManager.GetString("ctlOpenButtonTexts", resourceCulture);
            }
        }
        
        public static string ctlOpenDocument {
            get {
                return ResourceManager.GetString("ctlOpenDocument", resourceCulture);
            }
        }
        
        public static string ctlOpenDocumentButton {
            get {
                return ResourceManager.GetString("ctlOpenDocumentButton", resourceCulture);
            }
        }
        
        public static string ctlOpenDocumentTextButton {
            get {
                return ResourceManager.GetString("ctlOpenDocumentTextButton", resourceCulture);
            }
        }
        
        public static string ctlOrigen {
            get {
                return ResourceManager.GetString("ctlOrigen", resourceCulture);
            }
        }
        
        public static string ctlOtherProperties {
            get {
                return ResourceManager.GetString("ctlOtherProperties", resourceCulture);
            }
        }
        
        public static string ctlOtrasPropiedades_Editor {
            get {
                return ResourceManager.GetString("ctlOtrasPropiedades_Editor", resourceCulture);
            }
        }
        
        public static string ctlPanelToEditAndSendEmail {
            get {
                return ResourceManager.GetString("ctlPanelToEditAndSendEmail", resourceCulture);
            }
        }
        
        public static string ctlParameterEditorPanelStyle {
            get {
                return ResourceManager.GetString("ctlParameterEditorPanelStyle", resourceCulture);
            }
        }
        
        public static string ctlParametersPanelStyle {
            get {
                return ResourceManager.GetString("ctlParametersPanelStyle", resourceCulture);
            }
        }
        
        public static string ctlParametersPanelTextbosStyle {
            get {
                return ResourceManager.GetString("ctlParametersPanelTextbosStyle", resourceCulture);
            }
        }
        
        public static string ctlParametersPanelTextBoxStyle {
            get {
                return ResourceManager.GetString("ctlParametersPanelTextBoxStyle", resourceCulture);
            }
        }
        
        public static string ctlPassword {
            get {
                return ResourceManager.GetString("ctlPassword", resourceCulture);
            }
        }
        
        public static string ctlPropertiesDocument_Summary {
            get {
                return ResourceManager.GetString("ctlPropertiesDocument_Summary", resourceCulture);
            }
        }
        
        public static string ctlPropertiesOpenButton_Document {
            get {
                return ResourceManager.GetString("ctlPropertiesOpenButton_Document", resourceCulture);
            }
        }
        
        public static string ctlPropiedad1 {
            get {
                return ResourceManager.GetString("ctlPropiedad1", resourceCulture);
            }
        }
        
        public static string ctlPropiedad2 {
            get {
                return ResourceManager.GetString("ctlPropiedad2", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesAjuntos_Editor {
            get {
                return ResourceManager.GetString("ctlPropiedadesAjuntos_Editor", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesBase_Viewer {
            get {
                return ResourceManager.GetString("ctlPropiedadesBase_Viewer", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesCabeceras_Editor {
            get {
                return ResourceManager.GetString("ctlPropiedadesCabeceras_Editor", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesDelEmail {
            get {
                return ResourceManager.GetString("ctlPropiedadesDelEmail", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesEmail {
            get {
                return ResourceManager.GetString("ctlPropiedadesEmail", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesPlantillas_Editor {
            get {
                return ResourceManager.GetString("ctlPropiedadesPlantillas_Editor", resourceCulture);
            }
        }
        
        public static string ctlPropiedadesSMTP_Editor {
            get {
                return ResourceManager.GetString("ctlPropiedadesSMTP_Editor", resourceCulture);
            }
        }
        
        public static string ctlPuertoCorreoSMTP {
            get {
                return ResourceManager.GetString("ctlPuertoCorreoSMTP", resourceCulture);
            }
        }
        
        public static string ctlReply {
            get {
                return ResourceManager.GetString("ctlReply", resourceCulture);
            }
        }
        
        public static string ctlReplyProperties {
            get {
                return ResourceManager.GetString("ctlReplyProperties", resourceCulture);
            }
        }
        
        public static string ctlReplyToAll {
            get {
                return ResourceManager.GetString("ctlReplyToAll", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_DropDownList_Item0 {
            get {
                return ResourceManager.GetString("ctlResourcesList_DropDownList_Item0", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_Extensions_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_Extensions_Desc", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_Label_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_Label_Desc", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_NoResourcesAvailableText_Value {
            get {
                return ResourceManager.GetString("ctlResourcesList_NoResourcesAvailableText_Value", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_ResourcesUrl_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_ResourcesUrl_Desc", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_SearchSubFolders_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_SearchSubFolders_Desc", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_SelectedIndexChanged_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_SelectedIndexChanged_Desc", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_SelectResourceText_Value {
            get {
                return ResourceManager.GetString("ctlResourcesList_SelectResourceText_Value", resourceCulture);
            }
        }
        
        public static string ctlResourcesList_Visible_Desc {
            get {
                return ResourceManager.GetString("ctlResourcesList_Visible_Desc", resourceCulture);
            }
        }
        
        public static string ctlSaveCustomerData_Button_Desc {
            get {
                return ResourceManager.GetString("ctlSaveCustomerData_Button_Desc", resourceCulture);
            }
        }
        
        public static string ctlSaveCustomerData_Button_Text_Value {
            get {
                return ResourceManager.GetString("ctlSaveCustomerData_Button_Text_Value", resourceCulture);
            }
        }
        
        public static string ctlSelectATemplate {
            get {
                return ResourceManager.GetString("ctlSelectATemplate", resourceCulture);
            }
        }
        
        public static string ctlSelectDesignViewViewerOrEditor {
            get {
                return ResourceManager.GetString("ctlSelectDesignViewViewerOrEditor", resourceCulture);
            }
        }
        
        public static string ctlSelectFileFromServer {
            get {
                return ResourceManager.GetString("ctlSelectFileFromServer", resourceCulture);
            }
        }
        
        public static string ctlSendEnabled {
            get {
                return ResourceManager.GetString("ctlSendEnabled", resourceCulture);
            }
        }
        
        public static string ctlSentCorrectly {
            get {
                return ResourceManager.GetString("ctlSentCorrectly", resourceCulture);
            }
        }
        
        public static string ctlServerAttachmentsProperties {
            get {
                return ResourceManager.GetString("ctlServerAttachmentsProperties", resourceCulture);
            }
        }
        
        public static string ctlServidor {
            get {
                return ResourceManager.GetString("ctlServidor", resourceCulture);
            }
        }
        
        public static string ctlServidorCorreoSMTP {
            get {
                return ResourceManager.GetString("ctlServidorCorreoSMTP", resourceCulture);
            }
        }
        
        public static string ctlShowButtons {
            get {
                return ResourceManager.GetString("ctlShowButtons", resourceCulture);
            }
        }
        
        public static string ctlShowButtonss {
            get {
                return ResourceManager.GetString("ctlShowButtonss", resourceCulture);
            }
        }
        
        public static string ctlShowDocumentHeaders {
            get {
                return ResourceManager.GetString("ctlShowDocumentHeaders", resourceCulture);
            }
        }
        
        public static string ctlShowDocumentHeadersToolTip {
            get {
                return ResourceManager.GetString("ctlShowDocumentHeadersToolTip", resourceCulture);
            }
        }
        
        public static string ctlShowDocumentProperties {
            get {
                return ResourceManager.GetString("ctlShowDocumentProperties", resourceCulture);
            }
        }
        
        public static string ctlShowDocumentPropertiesToolTips {
            get {
                return ResourceManager.GetString("ctlShowDocumentPropertiesToolTips", resourceCulture);
            }
        }
        
        public static string ctlShowEmailHeaders {
            get {
                return ResourceManager.GetString("ctlShowEmailHeaders", resourceCulture);
            }
        }
        
        public static string ctlShowHeaders {
            get {
                return ResourceManager.GetString("ctlShowHeaders", resourceCulture);
            }
        }
        
        public static string ctlShowHeaderss {
            get {
                return ResourceManager.GetString("ctlShowHeaderss", resourceCulture);
            }
        }
        
        public static string ctlShowHideMailHeaders {
            get {
                return ResourceManager.GetString("ctlShowHideMailHeaders", resourceCulture);
            }
        }
        
        public static string ctlShowOpenButton {
            get {
                return ResourceManager.GetString("ctlShowOpenButton", resourceCulture);
            }
        }
        
        public static string ctlShowOpenButtonToolTip {
            get {
                return ResourceManager.GetString("ctlShowOpenButtonToolTip", resourceCulture);
            }
        }
        
        public static string ctlShowProperties {
            get {
                return ResourceManager.GetString("ctlShowProperties", resourceCulture);
            }
        }
        
        public static string ctlShowPropertiess {
            get {
                return ResourceManager.GetString("ctlShowPropertiess", resourceCulture);
            }
        }
        
        public static string ctlShowReplyButtons {
            get {
                return ResourceManager.GetString("ctlShowReplyButtons", resourceCulture);
            }
        }
        
        public static string ctlShowTemplatesList {
            get {
                return ResourceManager.GetString("ctlShowTemplatesList", resourceCulture);
            }
        }
        
        public static string ctlShowTemplatesListToolTip {
            get {
                return ResourceManager.GetString("ctlShowTemplatesListToolTip", resourceCulture);
            }
        }
        
        public static string ctlShowTreatedButton {
            get {
                return ResourceManager.GetString("ctlShowTreatedButton", resourceCulture);
            }
        }
        
        public static string ctlShowTreatedButtonToolTip {
            get {
                return ResourceManager.GetString("ctlShowTreatedButtonToolTip", resourceCulture);
            }
        }
        
        public static string ctlSignature {
            get {
                return ResourceManager.GetString("ctlSignature", resourceCulture);
            }
        }
        
        public static string ctlSignatureToolTip {
            get {
                return ResourceManager.GetString("ctlSignatureToolTip", resourceCulture);
            }
        }
        
        public static string ctlSMTPServerProperties {
            get {
                return ResourceManager.GetString("ctlSMTPServerProperties", resourceCulture);
            }
        }
        
        public static string ctlSSL {
            get {
                return ResourceManager.GetString("ctlSSL", resourceCulture);
            }
        }
        
        public static string ctlSubject {
            get {
                return ResourceManager.GetString("ctlSubject", resourceCulture);
            }
        }
        
        public static string ctlSubjectLabel {
            get {
                return ResourceManager.GetString("ctlSubjectLabel", resourceCulture);
            }
        }
        
        public static string ctlSubjectTile {
            get {
                return ResourceManager.GetString("ctlSubjectTile", resourceCulture);
            }
        }
        
        public static string ctlSubjectToolTip {
            get {
                return ResourceManager.GetString("ctlSubjectToolTip", resourceCulture);
            }
        }
        
        public static string ctlTemplatesExtensions {
            get {
                return ResourceManager.GetString("ctlTemplatesExtensions", resourceCulture);
            }
        }
        
        public static string ctlTemplatesExtensionsToolTip {
            get {
                return ResourceManager.GetString("ctlTemplatesExtensionsToolTip", resourceCulture);
            }
        }
        
        public static string ctlTemplatesList {
            get {
                return ResourceManager.GetString("ctlTemplatesList", resourceCulture);
            }
        }
        
        public static string ctlTemplatesProperties {
            get {
                return ResourceManager.GetString("ctlTemplatesProperties", resourceCulture);
            }
        }
        
        public static string ctlTemplatesUrl {
            get {
                return ResourceManager.GetString("ctlTemplatesUrl", resourceCulture);
            }
        }
        
        public static string ctlTemplatesUrlToolTip {
            get {
                return ResourceManager.GetString("ctlTemplatesUrlToolTip", resourceCulture);
            }
        }
        
        public static string ctlTextIfDocumentCanBeMarkedAsTreated {
            get {
                return ResourceManager.GetString("ctlTextIfDocumentCanBeMarkedAsTreated", resourceCulture);
            }
        }
        
        public static string ctlTextIfDocumentCanBeMarkedAsUntreated {
            get {
                return ResourceManager.GetString("ctlTextIfDocumentCanBeMarkedAsUntreated", resourceCulture);
            }
        }
        
        public static string ctlTextoBotonAbrir {
            get {
                return ResourceManager.GetString("ctlTextoBotonAbrir", resourceCulture);
            }
        }
        
        public static string ctlTextoBotonNoTratado {
            get {
                return ResourceManager.GetString("ctlTextoBotonNoTratado", resourceCulture);
            }
        }
        
        public static string ctlTextoBotonNoTratadoExt {
            get {
                return ResourceManager.GetString("ctlTextoBotonNoTratadoExt", resourceCulture);
            }
        }
        
        public static string ctlTextoBotonTratado {
            get {
                return ResourceManager.GetString("ctlTextoBotonTratado", resourceCulture);
            }
        }
        
        public static string ctlTextoBotonTratadoExt {
            get {
                return ResourceManager.GetString("ctlTextoBotonTratadoExt", resourceCulture);
            }
        }
        
        public static string ctlTextoEtiquetaTO {
            get {
                return ResourceManager.GetString("ctlTextoEtiquetaTO", resourceCulture);
            }
        }
        
        public static string ctlTextPropertiesToMarkDocumentAsTreated {
            get {
                return ResourceManager.GetString("ctlTextPropertiesToMarkDocumentAsTreated", resourceCulture);
            }
        }
        
        public static string ctlTextPropertiesToMarkDocumentAsUntreated {
            get {
                return ResourceManager.GetString("ctlTextPropertiesToMarkDocumentAsUntreated", resourceCulture);
            }
        }
        
        public static string ctlTextShowButtons {
            get {
                return ResourceManager.GetString("ctlTextShowButtons", resourceCulture);
            }
        }
        
        public static string ctlTextShowHeaders {
            get {
                return ResourceManager.GetString("ctlTextShowHeaders", resourceCulture);
            }
        }
        
        public static string ctlTextShowProperties {
            get {
                return ResourceManager.GetString("ctlTextShowProperties", resourceCulture);
            }
        }
        
        public static string ctlThereIsNoTextToSend {
            get {
                return ResourceManager.GetString("ctlThereIsNoTextToSend", resourceCulture);
            }
        }
        
        public static string ctlTo {
            get {
                return ResourceManager.GetString("ctlTo", resourceCulture);
            }
        }
        
        public static string ctlToday {
            get {
                return ResourceManager.GetString("ctlToday", resourceCulture);
            }
        }
        
        public static string ctlToLabel_Desc {
            get {
                return ResourceManager.GetString("ctlToLabel_Desc", resourceCulture);
            }
        }
        
        public static string ctlTreatedButtonTexts {
            get {
                return ResourceManager.GetString("ctlTreatedButtonTexts", resourceCulture);
            }
        }
        
        public static string ctlTreatedDocumentTextButton {
            get {
                return ResourceManager.GetString("ctlTreatedDocumentTextButton", resourceCulture);
            }
        }
        
        public static string ctlTwitter_BodyPanelStyle_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_BodyPanelStyle_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_DMButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlTwitter_DMButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_Headers_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_Headers_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_PropDesc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_PropDesc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesExtensions_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesExtensions_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesExtensions_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesExtensions_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesResourcesUrl_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesResourcesUrl_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesResourcesUrl_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesResourcesUrl_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesSearchSubfolders_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesSearchSubfolders_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesSearchSubfolders_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesSearchSubfolders_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesVisible_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesVisible_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_ST_TemplatesVisible_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_ST_TemplatesVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Editor_TwitterTokens_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Editor_TwitterTokens_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitter_FVButton_Text {
            get {
                return ResourceManager.GetString("ctlTwitter_FVButton_Text", resourceCulture);
            }
        }
        
        public static string ctlTwitter_FVButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlTwitter_FVButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ReplyButton_Text {
            get {
                return ResourceManager.GetString("ctlTwitter_ReplyButton_Text", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ReplyButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlTwitter_ReplyButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlTwitter_RTButton_Text {
            get {
                return ResourceManager.GetString("ctlTwitter_RTButton_Text", resourceCulture);
            }
        }
        
        public static string ctlTwitter_RTButton_ToolTip {
            get {
                return ResourceManager.GetString("ctlTwitter_RTButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_DocumentHeadersVisible_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_DocumentHeadersVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_DocumentPropertiesVisible_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_DocumentPropertiesVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_SendEnabled_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_SendEnabled_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_TreatedButtonSetAsNotTreatedText_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_TreatedButtonSetAsNotTreatedText_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_TreatedButtonSetAsTreatedText_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_TreatedButtonSetAsTreatedText_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_ST_TreatedButtonVisible_DispName {
            get {
                return ResourceManager.GetString("ctlTwitter_ST_TreatedButtonVisible_DispName", resourceCulture);
            }
        }
        
        public static string ctlTwitter_Viewer_Desc {
            get {
                return ResourceManager.GetString("ctlTwitter_Viewer_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitterTokens_AccessToken_Desc {
            get {
                return ResourceManager.GetString("ctlTwitterTokens_AccessToken_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitterTokens_AccessTokenSecret_Desc {
            get {
                return ResourceManager.GetString("ctlTwitterTokens_AccessTokenSecret_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitterTokens_ConsumerKey_Desc {
            get {
                return ResourceManager.GetString("ctlTwitterTokens_ConsumerKey_Desc", resourceCulture);
            }
        }
        
        public static string ctlTwitterTokens_ConsumerSecret_Desc {
            get {
                return ResourceManager.GetString("ctlTwitterTokens_ConsumerSecret_Desc", resourceCulture);
            }
        }
        
        public static string ctlUntreatedButtonTexts {
            get {
                return ResourceManager.GetString("ctlUntreatedButtonTexts", resourceCulture);
            }
        }
        
        public static string ctlUntreatedDocumentTextButton {
            get {
                return ResourceManager.GetString("ctlUntreatedDocumentTextButton", resourceCulture);
            }
        }
        
        public static string ctlUserwithAccess {
            get {
                return ResourceManager.GetString("ctlUserwithAccess", resourceCulture);
            }
        }
        
        public static string ctlUsuario {
            get {
                return ResourceManager.GetString("ctlUsuario", resourceCulture);
            }
        }
        
        public static string ctlValor1 {
            get {
                return ResourceManager.GetString("ctlValor1", resourceCulture);
            }
        }
        
        public static string ctlValor2 {
            get {
                return ResourceManager.GetString("ctlValor2", resourceCulture);
            }
        }
        
        public static string ctlValuesStyles {
            get {
                return ResourceManager.GetString("ctlValuesStyles", resourceCulture);
            }
        }
        
        public static string ctlVerPerfilDe {
            get {
                return ResourceManager.GetString("ctlVerPerfilDe", resourceCulture);
            }
        }
        
        public static string ctlWrongStatusTwitterDocument {
            get {
                return ResourceManager.GetString("ctlWrongStatusTwitterDocument", resourceCulture);
            }
        }
        
        public static string ctlYesterday {
            get {
                return ResourceManager.GetString("ctlYesterday", resourceCulture);
            }
        }
        
        public static string dlgDatosCliente_label1 {
            get {
                return ResourceManager.GetString("dlgDatosCliente_label1", resourceCulture);
            }
        }
        
        public static string dlgDatosCliente_label2 {
            get {
                return ResourceManager.GetString("dlgDatosCliente_label2", resourceCulture);
            }
        }
        
        public static string dlgFolderProject_Text {
            get {
                return ResourceManager.GetString("dlgFolderProject_Text", resourceCulture);
            }
        }
        
        public static string EMailBCC {
            get {
                return ResourceManager.GetString("EMailBCC", resourceCulture);
            }
        }
        
        public static string EMailCC {
            get {
                return ResourceManager.GetString("EMailCC", resourceCulture);
            }
        }
        
        public static string EMailRemoveAttachment {
            get {
                return ResourceManager.GetString("EMailRemoveAttachment", resourceCulture);
            }
        }
        
        public static string EMailSending {
            get {
                return ResourceManager.GetString("EMailSending", resourceCulture);
            }
        }
        
        public static string EMailSubject {
            get {
                return ResourceManager.GetString("EMailSubject", resourceCulture);
            }
        }
        
        public static string EMailTo {
            get {
                return ResourceManager.GetString("EMailTo", resourceCulture);
            }
        }
        
        public static string exGuardarDatosClienteRequieresASPNET {
            get {
                return ResourceManager.GetString("exGuardarDatosClienteRequieresASPNET", resourceCulture);
            }
        }
        
        public static string exWC_DB_ERROR {
            get {
                return ResourceManager.GetString("exWC_DB_ERROR", resourceCulture);
            }
        }
        
        public static string exWC_MSG_DATE_FORMAT_ERROR {
            get {
                return ResourceManager.GetString("exWC_MSG_DATE_FORMAT_ERROR", resourceCulture);
            }
        }
        
        public static string exWC_MSG_DOC_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("exWC_MSG_DOC_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        public static string exWC_MSG_LOAD_CONTROL {
            get {
                return ResourceManager.GetString("exWC_MSG_LOAD_CONTROL", resourceCulture);
            }
        }
        
        public static string exWC_MSG_NO_BLANK_VALUE {
            get {
                return ResourceManager.GetString("exWC_MSG_NO_BLANK_VALUE", resourceCulture);
            }
        }
        
        public static string exWC_MSG_NO_MAX_LEN {
            get {
                return ResourceManager.GetString("exWC_MSG_NO_MAX_LEN", resourceCulture);
            }
        }
        
        public static string exWC_MSG_NO_MAX_LEN_KEY {
            get {
                return ResourceManager.GetString("exWC_MSG_NO_MAX_LEN_KEY", resourceCulture);
            }
        }
        
        public static string exWC_MSG_NOT_SELECTED_VALUE {
            get {
                return ResourceManager.GetString("exWC_MSG_NOT_SELECTED_VALUE", resourceCulture);
            }
        }
        
        public static string HcEmail_Editor_IsBodyHtml_Desc {
            get {
                return ResourceManager.GetString("HcEmail_Editor_IsBodyHtml_Desc", resourceCulture);
            }
        }
        
        public static string txtCancel {
            get {
                return ResourceManager.GetString("txtCancel", resourceCulture);
            }
        }
        
        public static string txtChannel {
            get {
                return ResourceManager.GetString("txtChannel", resourceCulture);
            }
        }
        
        public static string txtCreatedOn {
            get {
                return ResourceManager.GetString("txtCreatedOn", resourceCulture);
            }
        }
        
        public static string txtIr_A {
            get {
                return ResourceManager.GetString("txtIr_A", resourceCulture);
            }
        }
        
        public static string txtOk {
            get {
                return ResourceManager.GetString("txtOk", resourceCulture);
            }
        }
        
        public static string txtProperty {
            get {
                return ResourceManager.GetString("txtProperty", resourceCulture);
            }
        }
        
        public static string txtValue {
            get {
                return ResourceManager.GetString("txtValue", resourceCulture);
            }
        }
    }
}

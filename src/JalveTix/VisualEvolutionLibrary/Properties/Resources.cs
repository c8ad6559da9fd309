/*
 * Gathers the names and localized texts used by the treated-document button and its action list.
 * The two constants are plain property names. Each property calls Localizer.GetString anew on
 * every read and keeps no cached text.
 */
namespace JalveTix.VisualEvolutionLibrary.Properties
{
    using global::JalveTix.VisualEvolutionLibrary.I18n;

    /// <summary>
    /// Strings of the Spanish document buttons and call-disposition list: the names of the
    /// treated button's text properties (also its ViewState keys), and localized texts.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The same string serves as property name and ViewState key, so changing it also changes
        /// the key that saved state is read under.
        /// </summary>
        internal const string VS_TEXTO_TRATADO = "TextoTratado";

        internal const string VS_TEXTO_NO_TRATADO = "TextoNoTratado";

        internal static string TREATED_TOOLTIP_EMAIL_FAIL
        {
            get { return Localizer.GetString("Document_TreatButton_Document_TreatedButton_NoContactLoaded"); }
        }

        /// <summary>
        /// Reads the shared common-tasks key, not a key named after this property.
        /// </summary>
        internal static string DAI_TRATADO_HI_EMAIL
        {
            get { return Localizer.GetString("DesignerActionList_CommonTasks"); }
        }

        /// <summary>
        /// Reads the shared properties-category key, like the header above.
        /// </summary>
        internal static string DAI_TRATADO_CATEGORIA_ESPECGENERALES
        {
            get { return Localizer.GetString("DesignerActionList_MyProperties"); }
        }

        internal static string DAI_TRATADO_TOOLTIP_TEXTOTRATADO
        {
            get { return Localizer.GetString("Document_TreatButton_Document_TreatedButtonActions_TextTreatedDesc"); }
        }

        internal static string DAI_TRATADO_TOOLTIP_TEXTONOTRATADO
        {
            get { return Localizer.GetString("Document_TreatButton_Document_TreatedButtonActions_TextUntreatedDesc"); }
        }

        internal static string documentNotLoaded
        {
            get { return Localizer.GetString("OpenDocument_NoExists"); }
        }

        internal static string INVALIDPROPERTYVALUEEXCEPTION
        {
            get { return Localizer.GetString("exInvalidPropertyValue"); }
        }
    }
}

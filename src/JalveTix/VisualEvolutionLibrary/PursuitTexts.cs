/*
 * Maps the email viewer's follow-up texts to resource keys that Localizer.GetString resolves.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Resource keys of the email viewer's follow-up buttons and messages (read through
    /// Localizer.GetString).
    /// </summary>
    internal static class PursuitTexts
    {
        public const string ReplyButton_Text = "ctlReply";
        public const string ReplyAllButton_Text = "ctlReplyToAll";
        public const string Btn_Forward = "ctlForward";
        public const string SubjectLabel_Text = "ctlSubjectLabelExample";
        public const string AttachmentsLabel_Text = "ctlAttachments";
        public const string emptyBodyMessage_Text = "ctlEmailBody";
        public const string BccLabel_Text = "ctlBcc";
        public const string MessageError_Text = "ctlErrorParsing";
        /// <summary>
        /// The constant's name and its key differ: it reads the email-properties key.
        /// </summary>
        public const string ErrorDecodingMessage = "ctlPropiedadesDelEmail";
        public const string EmailBody_Empty = "ctlEmailBody_Empty";
    }
}

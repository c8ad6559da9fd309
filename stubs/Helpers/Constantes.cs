// Stand-in for the maker's shared constants (ZALTEVAN.Comun.Constantes): the values the callers rely on.
namespace ZALTEVAN.Comun
{
    public static class Constantes
    {
        // The MIME type under which the document download handler also recognises a stored mail.
        public const string MIMETYPE_MESSAGE_RFC822 = "text/rfc822";
        public const string UTF8_ENCODING = "utf-8";
        public const string HEADER_DATE = "Date";
        public const string HEADERSVISIBLE = "HeadersVisible";

        // ViewState keys of the header captions, and the resource keys of their default text.
        public const string TO_LABEL = "ctlTo";
        public const string FROM_LABEL = "ctlFrom";
        public const string CC_LABEL = "ctlCc";
        public const string SUBJECT_LABEL = "ctlSubject";
        public const string CREATEDON_LABEL = "ctlCreado";
    }
}

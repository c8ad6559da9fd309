// Stand-in for the maker's SerializableMailMessage (ZALTEVAN.Comun.ZALTEVAN.ExtendedClases): a MailMessage
// kept as bytes in a document and read back, with the RFC 2822 date helpers. The bytes are the message as
// MIME (.eml), written by MimeKit and read back through the OpenPop stand-in's conversion, so that the same
// bytes can also be read as a raw MIME message.
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using MimeKit;
using MimeKit.Utils;

namespace ZALTEVAN.Comun.ZALTEVAN.ExtendedClases
{
    public class SerializableMailMessage
    {
        private readonly MailMessage message;

        public SerializableMailMessage(MailMessage message)
        {
            this.message = message;
        }

        public byte[] GetByteArray()
        {
            MimeMessage mime = MimeMessage.CreateFromMailMessage(message);
            // Quoted-printable gives each text back with its last line break, or without one, as it was.
            foreach (TextPart text in mime.BodyParts.OfType<TextPart>())
                text.ContentTransferEncoding = ContentEncoding.QuotedPrintable;

            FormatOptions options = FormatOptions.Default.Clone();
            options.NewLineFormat = NewLineFormat.Dos;
            using (var stream = new MemoryStream())
            {
                mime.WriteTo(options, stream);
                return stream.ToArray();
            }
        }

        public MailMessage GetMailMessage()
        {
            return message;
        }

        /// <summary>
        /// Reads bytes that GetByteArray wrote (or any MIME message); null when they can't be read.
        /// </summary>
        public static SerializableMailMessage GetSerializableMailMessage(byte[] content)
        {
            try
            {
                return new SerializableMailMessage(new OpenPop.Mime.Message(content).ToMailMessage(true));
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// An RFC 2822 date in local time; null when it can't be read.
        /// </summary>
        public static DateTime? GetDate(string rfc2822Date)
        {
            DateTimeOffset date;
            if (rfc2822Date != null && DateUtils.TryParse(rfc2822Date, out date))
                return date.LocalDateTime;
            return null;
        }

        public static string GetDateString(DateTime date)
        {
            return DateUtils.FormatDate(new DateTimeOffset(date));
        }
    }
}

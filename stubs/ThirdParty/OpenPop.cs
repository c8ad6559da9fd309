// Stand-in for OpenPop.NET (OpenPop.Mime, OpenPop.Mime.Decode, OpenPop.Mime.Header), which the package
// registry does not serve. It keeps the names that the code calls and hands the MIME parsing on to MimeKit,
// with the rules the callers rely on: every leaf that is not text, every message/rfc822 part and every part
// whose disposition is not inline is an attachment (so inline images with a Content-ID count); a part that
// names no charset is read as ASCII. Message.ToMailMessage is also the one MIME-to-MailMessage conversion
// that the SerializableMailMessage stand-in reads its bytes with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using MimeKit;
using MimeKit.Utils;
using OpenPop.Mime.Decode;
using OpenPop.Mime.Header;

namespace OpenPop.Mime.Decode
{
    public static class EncodingFinder
    {
        public delegate Encoding FallbackDecoderDelegate(string characterSet);

        /// <summary>
        /// Asked for a charset that the framework does not know.
        /// </summary>
        public static FallbackDecoderDelegate FallbackDecoder { get; set; }

        internal static Encoding FindEncoding(string characterSet)
        {
            if (string.IsNullOrEmpty(characterSet))
                return Encoding.ASCII;

            string name = characterSet.Trim().Trim('"');
            try
            {
                return Encoding.GetEncoding(name);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
            {
            }

            FallbackDecoderDelegate fallback = FallbackDecoder;
            return (fallback != null ? fallback(name) : null) ?? Encoding.UTF8;
        }
    }

    public static class Rfc2822DateTime
    {
        /// <summary>
        /// Parses an RFC 2822 date into UTC; ArgumentException when it can't be read.
        /// </summary>
        public static DateTime StringToDate(string inputDate)
        {
            if (inputDate == null)
                throw new ArgumentNullException("inputDate");

            DateTimeOffset date;
            if (DateUtils.TryParse(inputDate, out date))
                return date.UtcDateTime;

            throw new ArgumentException("Could not parse date: " + inputDate, "inputDate");
        }
    }
}

namespace OpenPop.Mime.Header
{
    public enum ContentTransferEncoding
    {
        SevenBit,
        EightBit,
        QuotedPrintable,
        Base64,
        Binary
    }

    public class MessageHeader
    {
        internal MessageHeader(HeaderList headers)
        {
            Date = headers[HeaderId.Date];
        }

        /// <summary>
        /// The raw Date header, null when there is none.
        /// </summary>
        public string Date { get; private set; }
    }
}

namespace OpenPop.Mime
{
    public class MessagePart
    {
        private readonly MimeEntity entity;

        internal MessagePart(MimeEntity entity, MessagePart relatedView)
        {
            this.entity = entity;
            RelatedView = relatedView;
            ContentType = CreateContentType();
            ContentId = entity.ContentId;
            FileName = (entity.ContentDisposition != null ? entity.ContentDisposition.FileName : null) ?? entity.ContentType.Name ?? "(no name)";
            BodyEncoding = EncodingFinder.FindEncoding(entity.ContentType.Charset);
            IsHtml = entity.ContentType.IsMimeType("text", "html");

            using (var stream = new MemoryStream())
            {
                var leaf = entity as MimePart;
                if (leaf != null)
                {
                    if (leaf.Content != null)
                        leaf.Content.DecodeTo(stream);
                    ContentTransferEncoding = ToTransferEncoding(leaf.ContentTransferEncoding);
                }
                else
                {
                    (entity as MimeKit.MessagePart)?.Message?.WriteTo(stream);
                }
                Body = stream.ToArray();
            }

            IsAttachment = entity is MimeKit.MessagePart
                || !entity.ContentType.IsMimeType("text", "*")
                || (entity.ContentDisposition != null && !entity.ContentDisposition.Disposition.Equals(ContentDisposition.Inline, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The transfer-decoded content.
        /// </summary>
        public byte[] Body { get; private set; }

        public Encoding BodyEncoding { get; private set; }

        public System.Net.Mime.ContentType ContentType { get; private set; }

        /// <summary>
        /// The Content-ID without its angle brackets.
        /// </summary>
        public string ContentId { get; private set; }

        public string FileName { get; private set; }

        public ContentTransferEncoding ContentTransferEncoding { get; private set; }

        public bool IsHtml { get; private set; }

        internal bool IsAttachment { get; private set; }

        /// <summary>
        /// For a resource of a multipart/related part, the text part that it belongs to.
        /// </summary>
        internal MessagePart RelatedView { get; private set; }

        public string GetBodyAsText()
        {
            return BodyEncoding.GetString(Body);
        }

        internal bool IsText(string subtype)
        {
            return entity is MimePart && entity.ContentType.IsMimeType("text", subtype);
        }

        /// <summary>
        /// A new System.Net.Mime content type each time, so that a MailMessage part can own it; parameters
        /// that System.Net.Mime refuses are left out.
        /// </summary>
        internal System.Net.Mime.ContentType CreateContentType()
        {
            System.Net.Mime.ContentType contentType;
            try
            {
                contentType = new System.Net.Mime.ContentType(entity.ContentType.MimeType);
            }
            catch (FormatException)
            {
                contentType = new System.Net.Mime.ContentType("application/octet-stream");
            }

            foreach (Parameter parameter in entity.ContentType.Parameters)
            {
                try
                {
                    contentType.Parameters[parameter.Name] = parameter.Value;
                    contentType.ToString();
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
                {
                    contentType.Parameters.Remove(parameter.Name);
                }
            }
            return contentType;
        }

        /// <summary>
        /// Gives a MailMessage part this part's Content-ID, when it has one.
        /// </summary>
        internal T WithContentId<T>(T mailPart) where T : AttachmentBase
        {
            if (ContentId != null)
                mailPart.ContentId = ContentId;
            return mailPart;
        }

        private static ContentTransferEncoding ToTransferEncoding(ContentEncoding encoding)
        {
            switch (encoding)
            {
                case ContentEncoding.EightBit: return ContentTransferEncoding.EightBit;
                case ContentEncoding.QuotedPrintable: return ContentTransferEncoding.QuotedPrintable;
                case ContentEncoding.Base64: return ContentTransferEncoding.Base64;
                case ContentEncoding.Binary: return ContentTransferEncoding.Binary;
                default: return ContentTransferEncoding.SevenBit;
            }
        }
    }

    public class Message
    {
        private readonly MimeMessage mime;
        private readonly List<MessagePart> parts = new List<MessagePart>();

        /// <summary>
        /// Parses a raw MIME message; FormatException when it can't be read.
        /// </summary>
        public Message(byte[] rawMessageContent)
        {
            mime = MimeMessage.Load(new MemoryStream(rawMessageContent));
            Headers = new MessageHeader(mime.Headers);
            AddParts(mime.Body, null);
        }

        public MessageHeader Headers { get; private set; }

        /// <summary>
        /// Collects the leaves in order (an attached message is one leaf). The root of a multipart/related
        /// part comes first; its other parts are the resources of the root's first HTML (else text) part.
        /// </summary>
        private void AddParts(MimeEntity entity, MessagePart relatedView)
        {
            var multipart = entity as Multipart;
            if (multipart == null)
            {
                if (entity != null)
                    parts.Add(new MessagePart(entity, relatedView));
                return;
            }

            var related = multipart as MultipartRelated;
            MimeEntity root = related != null ? related.Root : null;
            if (root != null)
            {
                int first = parts.Count;
                AddParts(root, relatedView);
                List<MessagePart> rootParts = parts.Skip(first).ToList();
                relatedView = rootParts.FirstOrDefault(p => p.IsText("html")) ?? rootParts.FirstOrDefault(p => p.IsText("*")) ?? relatedView;
            }

            foreach (MimeEntity child in multipart)
            {
                if (child != root)
                    AddParts(child, relatedView);
            }
        }

        public List<MessagePart> FindAllAttachments()
        {
            return parts.Where(p => p.IsAttachment).ToList();
        }

        /// <summary>
        /// The body to show: the first HTML part that is not an attachment, else the first plain text one.
        /// </summary>
        public MessagePart GetPreferredMessagePart()
        {
            return parts.FirstOrDefault(p => !p.IsAttachment && p.IsText("html"))
                ?? parts.FirstOrDefault(p => !p.IsAttachment && p.IsText("plain"));
        }

        /// <summary>
        /// Subject, addresses (those that MailAddress refuses are left out), the other headers, the
        /// preferred part as the body and every attachment.
        /// </summary>
        public MailMessage ToMailMessage()
        {
            return ToMailMessage(false);
        }

        /// <summary>
        /// With linkedResources, each multipart/related part comes back as an alternate view with its
        /// resources as linked resources, as a MailMessage holds them, and those resources are not
        /// attachments; the body is then left empty when it is such a view.
        /// </summary>
        internal MailMessage ToMailMessage(bool linkedResources)
        {
            var mail = new MailMessage();
            mail.SubjectEncoding = Encoding.UTF8;
            mail.Subject = mime.Subject;

            MailboxAddress sender = mime.From.Mailboxes.FirstOrDefault() ?? mime.Sender;
            if (sender != null)
                mail.From = ToMailAddress(sender);
            AddAddresses(mime.To, mail.To);
            AddAddresses(mime.Cc, mail.CC);
            AddAddresses(mime.Bcc, mail.Bcc);

            foreach (MimeKit.Header header in mime.Headers)
            {
                switch (header.Id)
                {
                    case HeaderId.From: case HeaderId.To: case HeaderId.Cc: case HeaderId.Bcc: case HeaderId.Subject:
                    case HeaderId.MimeVersion: case HeaderId.ContentType: case HeaderId.ContentTransferEncoding:
                        break;
                    default:
                        mail.Headers.Add(header.Field, header.Value);
                        break;
                }
            }

            List<MessagePart> views = linkedResources ? parts.Select(p => p.RelatedView).Where(v => v != null).Distinct().ToList() : new List<MessagePart>();
            MessagePart body = GetPreferredMessagePart();
            if (body != null)
            {
                mail.Body = views.Contains(body) ? string.Empty : body.GetBodyAsText();
                mail.IsBodyHtml = body.IsHtml;
                mail.BodyEncoding = body.BodyEncoding;
            }

            foreach (MessagePart view in views)
            {
                var alternateView = new AlternateView(new MemoryStream(view.Body), view.CreateContentType());
                foreach (MessagePart resource in parts.Where(p => p.RelatedView == view))
                    alternateView.LinkedResources.Add(resource.WithContentId(new LinkedResource(new MemoryStream(resource.Body), resource.CreateContentType())));
                mail.AlternateViews.Add(alternateView);
            }

            foreach (MessagePart part in FindAllAttachments())
            {
                if (linkedResources && part.RelatedView != null)
                    continue;
                var attachment = part.WithContentId(new Attachment(new MemoryStream(part.Body), part.CreateContentType()));
                attachment.Name = part.FileName;
                mail.Attachments.Add(attachment);
            }
            return mail;
        }

        private static void AddAddresses(InternetAddressList addresses, MailAddressCollection collection)
        {
            foreach (MailboxAddress mailbox in addresses.Mailboxes)
            {
                MailAddress address = ToMailAddress(mailbox);
                if (address != null)
                    collection.Add(address);
            }
        }

        private static MailAddress ToMailAddress(MailboxAddress mailbox)
        {
            try
            {
                return new MailAddress(mailbox.Address, mailbox.Name);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                return null;
            }
        }
    }
}

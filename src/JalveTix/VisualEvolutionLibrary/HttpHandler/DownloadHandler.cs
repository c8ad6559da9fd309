/*
 * Serves one stored document to the browser as a download, as a single attachment of a stored
 * mail, or as the HTML body of that mail. ProcessRequest reads the query string and picks a path.
 * Every path first resolves the document through GetDocumentReference, which uses the explicit
 * IdDocument or, for -1, the initial contact document of the current transaction. Binary results
 * go through SendFileToClient, which replaces whatever the response already holds. The HTML path
 * rewrites image sources to point back at this handler. Two static methods register the handler in
 * the site's web.config, first through the configuration API for system.web and then by editing
 * the XML for system.webServer.
 */
using Evolution.Types;
using ZALTEVAN.Comun;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;
using JalveTix.EvolutionLibrary;
using JalveTix.EvolutionLibrary.Models;
using OpenPop.Mime;
using OpenPop.Mime.Header;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI.Design;
using System.Xml;
using Message = JalveTix.EvolutionLibrary.Message;

namespace JalveTix.VisualEvolutionLibrary.HttpHandler
{
    /// <summary>
    /// IRequiresSessionState gives the handler read-write session state for each request.
    /// </summary>
    public class DownloadHandler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Says how the identifier from the query string is matched against a mail's attachments:
        /// by Content-ID, by attachment file name, or by zero-based position in the attachment
        /// list.
        /// </summary>
        private enum AttachmentLookup
        {
            ContentId,
            FileName,
            Position
        }

        /// <summary>
        /// Parameter:
        /// resource: Valid values: [inline|attachment|html]
        /// IdDocument: Long IdDocument in DDBB
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            Traces.Trace("DownloadHandler.Context.Request.QueryString: " + context.Request.QueryString);
            // These three lines turn off caching, so the browser fetches the document again on
            // each request.
            context.Response.CacheControl = "no-cache";
            context.Response.AddHeader("Pragma", "no-cache");
            context.Response.Expires = -1;

            // -1 is the sentinel that GetDocumentReference reads as "use the current transaction's
            // document". A missing or blank IdDocument stays -1, and one that Convert.ToInt64
            // rejects ("abc", or a value beyond the Int64 range) is reset to -1 in the catch.
            long idDocumento = -1;
            if (!string.IsNullOrWhiteSpace(context.Request["IdDocument"]))
            {
                try
                {
                    idDocumento = Convert.ToInt64(context.Request["IdDocument"]);
                }
                catch (Exception)
                {
                    idDocumento = -1;
                }
            }

            // Branches are tested in order, so for an attachment a contentId wins over FileName,
            // and FileName wins over Position, when more than one is present.
            if (context.Request["resource"] == "inline")
            {
                Traces.Trace("resource is inline");
                FileInline(idDocumento);
                return;
            }
            else if (context.Request["resource"] == "attachment" && !string.IsNullOrWhiteSpace(context.Request["contentId"]))
            {
                Traces.Trace("Attchament ContentId: " + context.Request["contentId"] + " of DisplayFormDocument:DocView:grdAttachments");
                FileAttachment(idDocumento, context.Request["contentId"], AttachmentLookup.ContentId);
                return;
            }
            else if (context.Request["resource"] == "attachment" && !string.IsNullOrWhiteSpace(context.Request["FileName"]))
            {
                Traces.Trace("Attchament ContentId: " + context.Request["FileName"] + " of DisplayFormDocument:DocView:grdAttachments");
                FileAttachment(idDocumento, context.Request["FileName"], AttachmentLookup.FileName);
                return;
            }
            else if (context.Request["resource"] == "attachment" && !string.IsNullOrWhiteSpace(context.Request["Position"]))
            {
                Traces.Trace("Attchament ContentId: " + context.Request["Position"] + " of DisplayFormDocument:DocView:grdAttachments");
                FileAttachment(idDocumento, context.Request["Position"], AttachmentLookup.Position);
                return;
            }
            else if (context.Request["resource"] == "html")
            {
                Traces.Trace("resource is html");
                FileHTML(idDocumento);
                return;
            }

            // Any other or missing resource value, or an attachment request with none of the three
            // identifiers, ends here.
            Message.ShowError("No resource requested available!");
        }

        public bool IsReusable
        {
            get
            {
                // Returning false tells ASP.NET not to reuse this instance for later requests.
                return false;
            }
        }

        /// <summary>
        /// Sends the whole stored document with its own MIME type. The download name is the
        /// FileName property, or the numeric document id when that property is blank or its lookup
        /// throws.
        /// </summary>
        private void FileInline(long idDocumento)
        {
            string fileName = null;
            Document document = GetDocumentReference(idDocumento);
            // GetDocumentReference has already reported the error, so nothing is written here.
            if (document == null) return;

            try
            {
                fileName = document.Properties["FileName"];
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    fileName = document.IdDocument.ToString();
                }
            }
            catch
            {
                fileName = document.IdDocument.ToString();
            }

            // Write document
            SendFileToClient(document.Content, document.ContentLen, fileName, document.MimeType);
        }

        /// <summary>
        /// Finds one attachment inside a mail document and sends it. A text/rfc822 document holds a
        /// serialized MailMessage; any other document must be a raw .eml file, which is parsed with
        /// OpenPop. If nothing matches, nothing is written and the response stays empty.
        /// </summary>
        private void FileAttachment(long idDocumento, string identifier, AttachmentLookup type)
        {
            Document document = GetDocumentReference(idDocumento);
            if (document == null) return;

            if (document.MimeType == "text/rfc822")
            {
                // The null-conditional guards against a failed deserialization; in that case
                // mailMessage is null and the branch below is skipped.
                SerializableMailMessage mail = SerializableMailMessage.GetSerializableMailMessage(document.Content);
                MailMessage mailMessage = mail?.GetMailMessage();

                if (mailMessage != null)
                {
                    AttachmentBase attachmentTarget = null;
                    string fileName = string.Empty;
                    int pos;
                    // Parses the identifier for the Position lookup: "2" gives 2, which selects
                    // the third attachment, while "logo.png" gives -1, which matches no index.
                    pos = Int32.TryParse(identifier, out pos)?pos:-1;

                    for (int i = 0; i < mailMessage.Attachments.Count; i++)
                    {
                        Attachment attach = mailMessage.Attachments[i];

                        // Only the clause for the requested lookup type can be true, and the first
                        // matching attachment wins.
                        if (((type.Equals(AttachmentLookup.ContentId)) && (attach.ContentId == identifier)) ||
                            ((type.Equals(AttachmentLookup.FileName) && attach.Name == identifier) ||
                            ((type.Equals(AttachmentLookup.Position) && pos == i))))
                        {
                            attachmentTarget = attach;
                            fileName = attach.Name;
                            break;
                        }
                    }

                    // Inline images are stored as LinkedResources of the alternate views rather
                    // than as attachments, so a Content-ID that no attachment matches is looked up
                    // there.
                    if (attachmentTarget == null && type.Equals(AttachmentLookup.ContentId))
                    {
                        foreach (AlternateView av in mailMessage.AlternateViews)
                        {
                            foreach (LinkedResource lr in av.LinkedResources)
                            {
                                if ((type.Equals(AttachmentLookup.ContentId)) && (lr.ContentId == identifier))
                                {
                                    attachmentTarget = lr;
                                    // Linked resources carry no attachment name, so the download
                                    // is sent with an empty file name.
                                    fileName = string.Empty;
                                    break;
                                }
                            }
                            // Leaves the outer loop too, so the first matching linked resource in
                            // any view wins.
                            if ((attachmentTarget != null)) {
                                break;
                            }
                        }
                    }

                    if (attachmentTarget != null)
                    {
                        byte[] buffer;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Rewinds the stream before copying, because it may already have been
                            // read during deserialization; otherwise CopyTo could copy nothing.
                            attachmentTarget.ContentStream.Position = 0;
                            attachmentTarget.ContentStream.CopyTo(ms);
                            buffer = ms.ToArray();
                        }

                        // The MIME type comes from the attachment's own ContentType, with
                        // parameters such as name included as ToString renders them.
                        SendFileToClient(buffer, buffer.Length, fileName, attachmentTarget.ContentType.ToString());
                        return;
                    }
                }
            }
            else
            {
                string fileName;
                try
                {
                    fileName = document.Properties["FileName"];
                    if (string.IsNullOrWhiteSpace(fileName))
                    {
                        fileName = document.IdDocument.ToString();
                    }
                }
                catch
                {
                    fileName = document.IdDocument.ToString();
                }

                // Path.GetExtension keeps the original case and == is exact, so a name ending in
                // ".EML" takes the error branch.
                if (Path.GetExtension(fileName) == ".eml")
                {
                    try
                    {
                        OpenPop.Mime.Message mimeMessage = new OpenPop.Mime.Message(document.Content);
                        // Position lookups index into this list of parts that OpenPop treats as
                        // attachments, not into every MIME part.
                        List<MessagePart> mimeMessageParts = mimeMessage.FindAllAttachments();

                        MessagePart mimeAttachment;
                        int pos;
                        pos = Int32.TryParse(identifier, out pos) ? pos : -1;

                        for (int i = 0; i < mimeMessageParts.Count; i++)
                        {
                            mimeAttachment = mimeMessageParts[i];

                            if (((type.Equals(AttachmentLookup.ContentId)) && (mimeAttachment.ContentId == identifier)) ||
                                ((type.Equals(AttachmentLookup.FileName) && mimeAttachment.FileName == identifier) ||
                                ((type.Equals(AttachmentLookup.Position) && pos == i))))
                            {
                                // Sends the first matching part, using the part's own file name
                                // and content type, then stops searching.
                                SendFileToClient(mimeAttachment.Body, mimeAttachment.Body.Length, mimeAttachment.FileName, mimeAttachment.ContentType.ToString());
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Message.ShowError("Error getting attachment from mail (parse message error)");
                    }
                }
                else
                {
                    Message.ShowError("Invalid Document Extension required.");
                }
            }
        }

        /// <summary>
        /// Renders the body of a mail document as HTML in the response. It finds the body and its
        /// encoding from either a serialized MailMessage (text/rfc822) or a raw .eml file, rewrites
        /// image sources, normalizes the markup and writes it using that same encoding. When an
        /// error is shown, html stays empty and an empty normalized result is still written.
        /// </summary>
        private void FileHTML(long idDocumento)
        {
            AlternateView textView = null;

            Document document = GetDocumentReference(idDocumento);
            if (document == null) return;

            string html = string.Empty;
            Encoding bodyEncoding = null;
            if (document.MimeType == "text/rfc822")
            {
                SerializableMailMessage mail = SerializableMailMessage.GetSerializableMailMessage(document.Content);
                MailMessage mailMessage = mail?.GetMailMessage();

                if (mailMessage != null)
                {
                    bool getBodyFromMessage = false;
                    string mailCharset = string.Empty;

                    // No loop exits early, so if several views are text/html the last one's
                    // content is kept.
                    foreach (AlternateView alternate in mailMessage.AlternateViews)
                    {
                        textView = alternate;
                        if (textView.ContentType.MediaType == "text/html")
                        {
                            getBodyFromMessage = true;

                            mailCharset = textView.ContentType.CharSet;
                            // Charset order: the view's Content-Type charset, then a meta charset
                            // found by CharsetFromBody, then utf-8.
                            if (string.IsNullOrEmpty(mailCharset))
                            {
                                mailCharset = CharsetFromBody(textView.ContentStream.ToString());
                                if (string.IsNullOrEmpty(mailCharset))
                                {
                                    // Default UTF-8
                                    mailCharset = "utf-8";
                                }
                            }
                            // Encoding.GetEncoding throws ArgumentException for a name it doesn't
                            // know, and nothing in this branch catches it.
                            bodyEncoding = Encoding.GetEncoding(mailCharset);
                            html = new StreamReader(textView.ContentStream, bodyEncoding).ReadToEnd();
                        }
                    }

                    // An HTML view that decodes to nothing but null characters or an empty string
                    // falls back to the plain Body, converted with ToHtml.
                    if (getBodyFromMessage && html.Trim('\0').Length == 0)
                    {
                        bodyEncoding = mailMessage.BodyEncoding;

                        html = mailMessage.Body.ToHtml();
                    }

                    // With no HTML view, the body is taken from MailMessage.Body. The charset,
                    // used here only when BodyEncoding is null, comes from a meta tag in the body
                    // or defaults to utf-8.
                    if (!getBodyFromMessage)
                    {
                        bodyEncoding = mailMessage.BodyEncoding;
                        mailCharset = bodyEncoding?.EncodingName;
                        if (string.IsNullOrEmpty(mailCharset))
                        {
                            mailCharset = CharsetFromBody(mailMessage.Body);
                            if (string.IsNullOrEmpty(mailCharset))
                            {
                                // Default UTF-8
                                mailCharset = "utf-8";
                            }
                            bodyEncoding = Encoding.GetEncoding(mailCharset);
                        }
                        // Encoding.Default is the last fallback, so the later ContentEncoding
                        // assignment never receives null from this branch.
                        bodyEncoding = bodyEncoding ?? Encoding.Default;

                        // An HTML body is used as is; plain text is converted with ToHtml.
                        html = mailMessage.IsBodyHtml?mailMessage.Body:mailMessage.Body.ToHtml();
                    }

                    Traces.Debug(string.Format("Mail Worker: Encoding of mailMessage.BodyEncoding is '{0}' and BodyCharset is '{1}'", mailMessage.BodyEncoding, mailCharset));
                }
            }
            else
            {
                // A non-rfc822 document is rendered only when its FileName, or its id when that is
                // missing, ends in .eml.
                string fileName;
                try
                {
                    fileName = document.Properties["FileName"];
                    if (string.IsNullOrWhiteSpace(fileName))
                    {
                        fileName = document.IdDocument.ToString();
                    }
                }
                catch
                {
                    fileName = document.IdDocument.ToString();
                }

                if (Path.GetExtension(fileName) == ".eml")
                {
                    try
                    {
                        OpenPop.Mime.Message mimeMessage = new OpenPop.Mime.Message(document.Content);
                        // OpenPop chooses the part to show; a null result means the message has no
                        // usable body part.
                        MessagePart mimeMessagePart = mimeMessage.GetPreferredMessagePart();

                        if (mimeMessagePart != null)
                        {
                            if (mimeMessagePart.IsHtml)
                            {
                                bodyEncoding = mimeMessagePart.BodyEncoding;
                                string mimeCharset = mimeMessagePart.ContentType.CharSet;
                                // Same order as the MailMessage path: the part's declared charset,
                                // then a meta tag in the text, then utf-8. The part's BodyEncoding
                                // is replaced only when no charset is declared.
                                if (string.IsNullOrEmpty(mimeCharset))
                                {
                                    mimeCharset = CharsetFromBody(mimeMessagePart.GetBodyAsText());
                                    if (string.IsNullOrEmpty(mimeCharset))
                                    {
                                        // Default UTF-8
                                        mimeCharset = "utf-8";
                                    }
                                    bodyEncoding = Encoding.GetEncoding(mimeCharset);
                                }
                                bodyEncoding = bodyEncoding ?? Encoding.Default;
                                // Decodes the raw body bytes with the chosen encoding, so the HTML
                                // and the later ContentEncoding agree.
                                html = bodyEncoding.GetString(mimeMessagePart.Body);

                                Traces.Debug(string.Format("Mail Worker: Encoding of mimeMessagePart.ContentType is '{0}' and ContentTransferEncoding '{1}', with Encoding of mimeMessagePart is '{2}' detected charset was '{3}'",
                                    mimeMessagePart.ContentType, mimeMessagePart.ContentTransferEncoding, mimeMessagePart.BodyEncoding, mimeCharset));
                            }
                            else
                            {
                                // A plain-text part is decoded with its own encoding, or
                                // Encoding.Default when it has none, then converted with ToHtml.
                                bodyEncoding = mimeMessagePart.BodyEncoding == null ? Encoding.Default : mimeMessagePart.BodyEncoding;
                                html = bodyEncoding.GetString(mimeMessagePart.Body).ToHtml();

                                Traces.Debug(string.Format("Mail Worker: Encoding of mimeMessagePart.ContentType is '{0}' and ContentTransferEncoding '{1}', with Encoding of mimeMessagePart is '{2}' readed as '{3}'",
                                    mimeMessagePart.ContentType, mimeMessagePart.ContentTransferEncoding, bodyEncoding.WebName, mimeMessagePart.BodyEncoding));
                            }
                        }
                        else
                        {
                            Message.ShowError("No mime message part or there is a problem when try to get body as text from mime message part");
                            Traces.Debug("No mime message part or there is a problem when try to get body as text from mime message part");
                        }
                    }
                    catch (Exception)
                    {
                        Message.ShowError("Error getting attachment from mail (parse message error)");
                    }
                }
                else
                {
                    Message.ShowError("Invalid Document Extension required.");
                }
            }

            // Covers every path that set no encoding, including the error branches, before the
            // response uses it.
            bodyEncoding = bodyEncoding ?? Encoding.Default;

            #region calculation of img tag
            // Rewrites inline image references to URLs served by this handler. For
            // src="cid:file-ab12" the pattern yields "file-ab12", and every "cid:file-ab12" in the
            // HTML becomes, for example,
            // "/app/DownloadHandler.ashx?IdDocument=42&resource=attachment&FileName=file-ab12".
            if (!string.IsNullOrWhiteSpace(html))
            {
                const string localPathImageHandlerPattern = "(file-\\w+)";

                // Group 2 is the text between src=" and the next quote; a src written with single
                // quotes or without quotes is not matched.
                foreach (Match it in Regex.Matches(html, "(<img(?:.*?)src=\\\")(.*?)(\\\"(?:.*?)>)"))
                {
                    var imgSrc = it.Groups[2].Value;

                    var replacementPath = string.Empty;

                    var localMatch = Regex.Match(imgSrc, localPathImageHandlerPattern, RegexOptions.Singleline);
                    if (localMatch.Success)
                    {
                        replacementPath = localMatch.Groups[1].Value;
                        string virtualPath = VirtualPathUtility.ToAbsolute("~/DownloadHandler.ashx");

                        // Replace changes every occurrence in the whole HTML, not just this tag.
                        // Regex.Matches was run on the earlier string, so the reassignment doesn't
                        // disturb the loop. With IdDocument -1 the link carries -1, which again
                        // resolves to the transaction's document.
                        html = html.Replace("cid:" + replacementPath, virtualPath + "?IdDocument=" + idDocumento.ToString() + "&resource=attachment&FileName=" + replacementPath);
                    }
                }
            }
            #endregion

            // The HTML is passed through InputNormalizer before it is written.
            InputNormalizer normalizer = InputNormalizer.Create(html);

            // Sets the response encoding to the body's encoding, so the text is written out in the
            // charset it was read in.
            System.Web.HttpContext.Current.Response.ContentEncoding = bodyEncoding;

            Traces.Debug(string.Format("Mail Worker: Encoding sets as '{0}'", System.Web.HttpContext.Current.Response.ContentEncoding));

            System.Web.HttpContext.Current.Response.Write(normalizer.Normalize());

            System.Web.HttpContext.Current.Response.Flush();
        }

        /// <summary>
        /// Replaces everything already buffered in the response with the file bytes and headers
        /// telling the browser to save it. Content-Length is taken from bufferSize, not from the
        /// array.
        /// </summary>
        private void SendFileToClient(byte[] buffer, long bufferSize, string fileName, string contentType)
        {
            var resp = System.Web.HttpContext.Current.Response;
            // Clearing headers and content keeps earlier output, such as the no-cache headers, out
            // of the download.
            resp.Clear();
            resp.ClearHeaders();
            resp.ClearContent();
            resp.ContentType = contentType;

            // Only when the browser reports itself as "IE" is the name URL-path-encoded; other
            // browsers get the name unchanged.
            string downloadFileName = System.Web.HttpContext.Current.Request.Browser.Browser == "IE" ? System.Web.HttpUtility.UrlPathEncode(fileName) : fileName;

            // Produces a header such as attachment; filename*=UTF-8''report.pdf, using the
            // extended filename parameter form.
            resp.AppendHeader("Content-Disposition", "attachment; filename*=UTF-8''" + downloadFileName);
            resp.AppendHeader("Content-Length", bufferSize.ToString());
            resp.BinaryWrite(buffer);
            resp.Flush();
        }


        /// <summary>
        /// Resolves and loads the document for a request, or shows an error and returns null. A
        /// real id is loaded directly. For -1 the initial contact document of the current
        /// transaction is used. Both paths reject a document whose id or content length is zero or
        /// less.
        /// </summary>
        private Document GetDocumentReference(long idDocumento)
        {
            Document document;

            if (idDocumento != -1)
            {
                // Load(true) runs before the checks, because IdDocument and ContentLen are only
                // meaningful once it has filled the document.
                document = new Document(idDocumento, null);
                document.Load(true);
                if (document.IdDocument <= 0 || document.ContentLen <= 0)
                {
                    Message.ShowError("No document to download");
                    return null;
                }
            }
            else
            {
                document = JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial?.Document;

                try
                {
                    // The null-conditional skips loading when there is no current transaction
                    // contact or document; the check below then reports it.
                    document?.Load(true);
                }
                catch (Exception ex)
                {
                    Message.ShowError("Error loading document: " + ex.Message);
                    return null;
                }

                // Re-reads ContactoInicial instead of the local variable, so a missing contact, a
                // missing document or empty content all give the same "No document to download"
                // error.
                if (JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial == null ||
                    JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document == null ||
                    JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.IdDocument <= 0 ||
                    JalveTix.EvolutionLibrary.Gestion.Transaccion.ContactoInicial.Document.ContentLen <= 0)
                {
                    Message.ShowError("No document to download");
                    return null;
                }
            }

            return document;
        }

        /// <summary>
        /// Returns the charset of the first meta tag that declares one, or null when none does.
        /// Both &lt;meta charset="utf-8"&gt; and a content attribute ending in charset=iso-8859-1
        /// match, giving "utf-8" and "iso-8859-1". Matching ignores case, and the name stops at the
        /// first character that isn't a letter, digit, underscore or hyphen.
        /// </summary>
        public string CharsetFromBody(string body)
        {
            foreach (Match m in Regex.Matches(body, "< *meta[^>]*charset *= *[\"']?([a-zA-Z0-9_\\-]+)", RegexOptions.IgnoreCase))
            {
                return m.Groups[1].Value;
            }

            return null;
        }

        #region Update to web.config

        // The path that the open buttons request and this handler's own type, as the site's web.config
        // registers them.
        private const string HandlerPath = "DownloadHandler.ashx";
        private const string HandlerType = "JalveTix.VisualEvolutionLibrary.HttpHandler.DownloadHandler, JalveTix.VisualEvolutionLibrary";

        /// <summary>
        /// Called with the designer's web application to register this handler. It maps the
        /// project's physical root so the site's web.config can be opened through the configuration
        /// API. It then adds an httpHandlers entry for HandlerPath, HandlerType and any verb under
        /// system.web, creating the group or section if needed. EnsureWebConfigEntries then handles
        /// the system.webServer side. A null application does nothing.
        /// </summary>
        internal static void RegisterHttpHandler(IWebApplication webApplication)
        {
            if (webApplication != null)
            {
                System.Web.Configuration.WebConfigurationFileMap map = new System.Web.Configuration.WebConfigurationFileMap();
                string rootPath = webApplication.RootProjectItem.PhysicalPath;
                System.Web.Configuration.VirtualDirectoryMapping mapping = new System.Web.Configuration.VirtualDirectoryMapping(rootPath, true);
                // Both mappings point at the same physical root; the second names web.config
                // explicitly for the /EvolutionLibrary virtual path.
                map.VirtualDirectories.Add("/", mapping);

                System.Web.Configuration.VirtualDirectoryMapping mapping2 = new System.Web.Configuration.VirtualDirectoryMapping(rootPath, true, "web.config");
                map.VirtualDirectories.Add("/EvolutionLibrary", mapping2);

                System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenMappedWebConfiguration(map, "/");
                // A site without a web.config is left untouched here, but EnsureWebConfigEntries
                // still runs afterwards.
                if (config.HasFile)
                {
                    System.Configuration.ConfigurationSectionGroup grp = config.GetSectionGroup("system.web");
                    if (grp == null)
                    {
                        config.SectionGroups.Add("system.web", new System.Configuration.ConfigurationSectionGroup());
                        grp = config.GetSectionGroup("system.web");
                    }

                    if (grp != null)
                    {
                        HttpHandlersSection section = (HttpHandlersSection)config.GetSection("system.web/httpHandlers");
                        if (section == null)
                        {
                            section = new HttpHandlersSection();
                            grp.Sections.Add("httpHandlers", section);
                        }
                        HttpHandlerAction fileToRegister = new System.Web.Configuration.HttpHandlerAction(HandlerPath, HandlerType, "*");
                        // The entry is added and saved only when IndexOf doesn't find it, so
                        // calling this more than once doesn't add a second entry.
                        if (section.Handlers.IndexOf(fileToRegister) < 0)
                        {
                            section.Handlers.Add(fileToRegister);
                            // ConfigurationSaveMode.Modified writes out only the settings that
                            // changed.
                            config.Save(ConfigurationSaveMode.Modified);
                        }
                    }
                }

                EnsureWebConfigEntries(webApplication);
            }
        }

        /// <summary>
        /// Edits web.config as XML to register the handler under system.webServer. It adds
        /// security/authentication with anonymousAuthentication enabled="true", plus a handlers/add
        /// element named DownloadHandler. Missing parent elements are created along the way, and
        /// the file is saved only if an entry was added.
        /// </summary>
        internal static void EnsureWebConfigEntries(IWebApplication webApplication)
        {
            if (webApplication != null)
            {
                string webFile = Path.Combine(webApplication.RootProjectItem.PhysicalPath, "web.config");

                XmlDocument document = new XmlDocument();
                // With no resolver, loading the file resolves no external resources such as DTDs.
                document.XmlResolver = null;
                document.Load(webFile);

                #region ReadAllConfiguration
                bool isRegisteredHandlers = false;
                bool isUpdated = false;

                // Without system.webServer there is nothing to update
                XmlNodeList nl = document.SelectNodes("configuration/system.webServer");
                if (nl != null)
                {
                    if (nl.Count == 0)
                    {
                        // A web.config without system.webServer is left unchanged.
                        return;
                    }
                }

                // Search for security
                nl = document.SelectNodes("configuration/system.webServer/security");
                if (nl != null)
                {
                    if (nl.Count == 0)
                    {
                        // Creating security or authentication does not set isUpdated by itself.
                        // When authentication was missing, anonymousAuthentication is missing too,
                        // so the step below sets the flag and the new elements are saved.
                        System.Xml.XmlNode newElem = document.CreateElement("security");
                        document.SelectNodes("configuration/system.webServer")[0].AppendChild(newElem);
                    }
                }

                // Search for system.webServer/security/authentication
                nl = document.SelectNodes("configuration/system.webServer/security/authentication");
                if (nl != null)
                {
                    if (nl.Count == 0)
                    {
                        System.Xml.XmlNode newElemSecAuent = document.CreateElement("authentication");
                        document.SelectNodes("configuration/system.webServer/security")[0].AppendChild(newElemSecAuent);
                    }
                }

                // Search for system.webServer/handlers
                if (document.SelectNodes("configuration/system.webServer/handlers").Count == 0)
                    document.SelectNodes("configuration/system.webServer")[0].AppendChild(document.CreateElement("handlers"));

                // Add DownloadHandler entry
                nl = document.SelectNodes("configuration/system.webServer/handlers/add");
                if (nl != null)
                {
                    foreach (XmlNode item in nl)
                    {
                        if (item != null && item.Attributes != null)
                        {
                            // An existing entry is recognised only by its name attribute; its path
                            // and type are not compared.
                            if (item.Attributes["name"].Value == "DownloadHandler")
                            {
                                isRegisteredHandlers = true;
                            }
                        }
                    }

                    if (isRegisteredHandlers == false)
                    {
                        // Builds <add name="DownloadHandler" path="DownloadHandler.ashx"
                        // type="(HandlerType)" verb="*"/> under handlers.
                        System.Xml.XmlNode newElem = document.CreateElement("add");

                        System.Xml.XmlAttribute attributeName = document.CreateAttribute("name");
                        System.Xml.XmlAttribute attributePath = document.CreateAttribute("path");
                        System.Xml.XmlAttribute attributeType = document.CreateAttribute("type");
                        System.Xml.XmlAttribute attributeVerb = document.CreateAttribute("verb");

                        attributeName.Value = "DownloadHandler";
                        attributePath.Value = HandlerPath;
                        attributeType.Value = HandlerType;
                        attributeVerb.Value = "*";

                        newElem.Attributes.Append(attributeName);
                        newElem.Attributes.Append(attributePath);
                        newElem.Attributes.Append(attributeType);
                        newElem.Attributes.Append(attributeVerb);

                        document.SelectNodes("configuration/system.webServer/handlers")[0].AppendChild(newElem);

                        isUpdated = true;
                    }
                }

                // Add anonymousAuthentication
                nl = document.SelectNodes("configuration/system.webServer/security/authentication/anonymousAuthentication");
                // Anonymous authentication is added only when the element is absent; an existing
                // one is kept whatever its enabled value.
                if (nl != null && nl.Count == 0)
                {
                    System.Xml.XmlNode newElem = document.CreateElement("anonymousAuthentication");

                    System.Xml.XmlAttribute attributeEnabled = document.CreateAttribute("enabled");

                    attributeEnabled.Value = "true";

                    newElem.Attributes.Append(attributeEnabled);
                    document.SelectNodes("configuration/system.webServer/security/authentication")[0].AppendChild(newElem);

                    isUpdated = true;
                }
                #endregion

                if (isUpdated)
                {
                    // Writing back only when something changed leaves the file untouched on
                    // repeated calls.
                    document.Save(webFile);
                }
            }
        }

        #endregion
    }
}

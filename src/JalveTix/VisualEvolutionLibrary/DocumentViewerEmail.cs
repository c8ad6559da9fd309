using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalveTix.EvolutionLibrary.Models;
using System.Net.Mail;
using System.IO;
using System.Text.RegularExpressions;
using JalveTix.EvolutionLibrary;
using OpenPop.Mime;
using static JalveTix.EvolutionLibrary.Gestion.Transaccion;
using JalveTix.VisualEvolutionLibrary.I18n;
using ZALTEVAN.Comun;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;
using System.ComponentModel;
using JalveTix.VisualEvolutionLibrary.Base;

namespace JalveTix.VisualEvolutionLibrary
{
    /// <summary>
    /// Viñeta para ver un document de tipo email
    /// </summary>
    public class DocumentViewerEmail : DocumentViewerBase
    {
        #region Propiedades

        MailMessage _mail;

        /// <summary>
        /// Mensaje de correo Real dentro del Document
        /// </summary>
        internal MailMessage LoadMailMessage()
        {
            try
            {
                // The message is built only once per control instance and cached in _mail; every
                // later property read reuses it, and a failed load stays null, so it is tried
                // again on the next read.
                if (_mail == null)
                {
                    Document d = null;

                    // An IdDocument of -1 means the document is taken from ContactoInicial rather
                    // than loaded from storage.
                    if (IdDocument == -1)
                        d = ContactoInicial.Document;
                    else
                    {
                        d = new Document(IdDocument, null);
                        d.Load(true);
                    }

                    Traces.Debug(String.Concat("DocumentViewerEmail.GetMail IdDocument: ", IdDocument.ToString(), ", d.MimeType: ", d.MimeType, "."));
                    // RFC 822 documents are read through SerializableMailMessage; any other MIME
                    // type is parsed as raw MIME with OpenPop.
                    if (d.MimeType == ZALTEVAN.Comun.Constantes.MIMETYPE_MESSAGE_RFC822)
                    {
                        // En éste caso utilizamos la clase SerializableMailMessage
                        SerializableMailMessage smm = SerializableMailMessage.GetSerializableMailMessage(d.Content);
                        _mail = (smm != null ? smm.GetMailMessage() : null);

                        if (_mail != null)
                        {
                            String optionalBody = String.Empty;
                            Boolean isHtml = false;

                            foreach (AlternateView altView in _mail.AlternateViews)
                            {
                                if (altView.ContentType.MediaType == "text/html")
                                {
                                    // When several HTML views exist, the body ends up as the last
                                    // one found, and the linked resources of every HTML view are
                                    // added as attachments.
                                    isHtml = true; // Si hay HTML usaremos ése y no el original.

                                    String charSet = altView.ContentType.CharSet;

                                    if (String.IsNullOrEmpty(charSet))
                                    {
                                        // The view's content type carries no charset, so the text
                                        // is searched for a "charset=" declaration; when none is
                                        // found either, UTF-8 is assumed.
                                        charSet = GetCharSet(new StreamReader(altView.ContentStream).ReadToEnd());
                                        altView.ContentStream.Position = 0;

                                        if (String.IsNullOrEmpty(charSet))
                                            charSet = ZALTEVAN.Comun.Constantes.UTF8_ENCODING;
                                    }

                                    Encoding encode = Encoding.GetEncoding(charSet);

                                    // Sacamos el contenido como cadena
                                    optionalBody = new StreamReader(altView.ContentStream, encode).ReadToEnd();

                                    //Adjuntar los attachments de la collection de LinkedResources de la vista
                                    altView.LinkedResources.ToList().ForEach(adjuntarAttachment);
                                }
                            }

                            // An HTML view that decodes to nothing but NUL characters or
                            // whitespace counts as empty, so the plain body converted with ToHtml
                            // is used instead of a blank page.
                            if (isHtml && optionalBody.Trim('\0').Length == 0)
                                optionalBody = _mail.Body.ToHtml();

                            // The body is replaced, and marked as HTML, only when an HTML view
                            // exists; otherwise the body from the serialized message is kept.
                            if (isHtml)
                            {
                                _mail.Body = optionalBody;
                                _mail.IsBodyHtml = true;
                            }
                        }
                    }
                    else
                    {
                        // En éste caso utilizamos la clase Message (de OpenPop)
                        var popMail = new OpenPop.Mime.Message(d.Content);
                        _mail = popMail.ToMailMessage();

                        MessagePart messagePart = popMail.GetPreferredMessagePart();

                        // Without a preferred part the body and the Date header come from
                        // ToMailMessage unchanged.
                        if (_mail != null && messagePart != null)
                        {
                            Encoding encoding = messagePart.BodyEncoding;

                            String charSet = messagePart.ContentType.CharSet;

                            // A charset declared in the part's content type keeps the encoding
                            // OpenPop already chose; only an undeclared charset is sniffed from
                            // the text, falling back to UTF-8.
                            if (String.IsNullOrEmpty(charSet))
                            {
                                charSet = GetCharSet(messagePart.GetBodyAsText());

                                if (String.IsNullOrEmpty(charSet))
                                    charSet = ZALTEVAN.Comun.Constantes.UTF8_ENCODING;

                                encoding = Encoding.GetEncoding(charSet);
                            }

                            // Falls back to the system ANSI code page when OpenPop gives no body
                            // encoding.
                            encoding = encoding ?? Encoding.Default;

                            _mail.Body = encoding.GetString(messagePart.Body);
                            // Copies the Date header from the OpenPop headers, replacing any Date
                            // already set on the converted message.
                            _mail.Headers.Set(ZALTEVAN.Comun.Constantes.HEADER_DATE, popMail.Headers.Date);
                        }
                    }

                    // Built only after the body and Date have been settled so the headers reflect
                    // the final message; EmailHeaders relies on this having run.
                    _emailHeaders = new EmailHeaders(_mail);
                }

                return _mail;
            }
            catch (Exception ex)
            {
                Traces.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Extrae la codificación de caracteres de un contenido dado
        /// </summary>
        /// <param name="content">Contenido a analizar</param>
        /// <returns>Codificación de caracteres</returns>
        String GetCharSet(String content)
        {
            // Only the first match counts: the value runs from "charset=" and an opening quote, if
            // any, up to the first quote, space, CR, LF or end of text, so for
            // "charset=iso-8859-1\">" and "charset=\"iso-8859-1\">" it yields "iso-8859-1".
            foreach (Match match in Regex.Matches(content, @"charset=[\x27\x22]?(.*?)(\x27|\x22|\x20|\x0D|\x0A|$)", RegexOptions.IgnoreCase))
            {
                return match.Groups[1].Value;
            }

            return null;
        }

        EmailHeaders _emailHeaders;

        /// <summary>
        /// Cabecera del Email
        /// </summary>
        [Browsable(false)]
        public EmailHeaders EmailHeaders
        {
            get
            {
                // Calling LoadMailMessage first makes sure _emailHeaders has been filled.
                if (LoadMailMessage() == null)
                    return null;

                return _emailHeaders;
            }
        }

        /// <summary>
        /// Cuerpo del email
        /// </summary>
        [Browsable(false)]
        public String Text
        {
            get
            {
                // Without a message an empty string is returned rather than null.
                if (LoadMailMessage() == null)
                    return String.Empty;

                return LoadMailMessage().Body;
            }
        }

        /// <summary>
        /// Indica si el cuerpo del Email es HTML o texto normal
        /// </summary>
        [Browsable(false)]
        public Boolean IsTextHtml
        {
            get
            {
                if (LoadMailMessage() != null)
                    return LoadMailMessage().IsBodyHtml;

                return false;
            }
        }

        /// <summary>
        /// Archivos adjuntos del Email
        /// </summary>
        [Browsable(false)]
        public AttachmentCollection Attachments
        {
            get
            {
                if (LoadMailMessage() != null)
                    return LoadMailMessage().Attachments;

                return null;
            }
        }




        #region Control Viñeta

        /// <summary>
        /// Indica si la cabecera del Mail es visible
        /// </summary>
        [DefaultValue(true)]
        [NotifyParentProperty(true), Browsable(true)]
        [LocalizedDescription("ctlShowHideMailHeaders")]
        public Boolean EmailHeadersVisible
        {
            get
            {
                Object viewState = ViewState[Constantes.HEADERSVISIBLE];

                // With nothing stored in ViewState the headers are shown by default, matching
                // DefaultValue(true).
                if (viewState == null)
                {
                    viewState = true;
                }

                return (Boolean)viewState;
            }
            set
            {
                ViewState[Constantes.HEADERSVISIBLE] = value;
            }
        }

        /// <summary>
        /// Label Para To
        /// </summary>
        [Category("Evolution"), DefaultValue("ctlTo")]
        [Localizable(true), Browsable(true)]
        [LocalizedDescription("ctlToLabel")]
        public String ToLabel
        {
            // A value set on the control lasts across postbacks in ViewState; otherwise the
            // localized text for the key is read on every call.
            get { return (ViewState[Constantes.TO_LABEL] == null ? Localizer.GetString(Constantes.TO_LABEL) : (String)ViewState[Constantes.TO_LABEL]); }
            set
            {
                ViewState[Constantes.TO_LABEL] = value;
            }
        }

        /// <summary>
        /// Label From
        /// </summary>
        [Category("Evolution"), DefaultValue("ctlFrom")]
        [Localizable(true), Browsable(true)]
        [LocalizedDescription("ctlFromLabel")]
        public String FromLabel
        {
            get { return (ViewState[Constantes.FROM_LABEL] == null ? Localizer.GetString(Constantes.FROM_LABEL) : (String)ViewState[Constantes.FROM_LABEL]); }
            set
            {
                ViewState[Constantes.FROM_LABEL] = value;
            }
        }

        /// <summary>
        /// Label de Cc
        /// </summary>
        [Category("Evolution"), DefaultValue("ctlCc")]
        [Localizable(true), Browsable(true)]
        [LocalizedDescription("ctlCcLabel")]
        public String CcLabel
        {
            get { return (ViewState[Constantes.CC_LABEL] == null ? Localizer.GetString(Constantes.CC_LABEL) : (String)ViewState[Constantes.CC_LABEL]); }
            set
            {
                ViewState[Constantes.CC_LABEL] = value;
            }
        }

        /// <summary>
        /// Label de Subject
        /// </summary>
        [Category("Evolution"), DefaultValue("ctlSubject")]
        [Localizable(true), Browsable(true)]
        [LocalizedDescription("ctlSubjectLabel")]
        public String SubjectLabel
        {
            get { return (ViewState[Constantes.SUBJECT_LABEL] == null ? Localizer.GetString(Constantes.SUBJECT_LABEL) : (String)ViewState[Constantes.SUBJECT_LABEL]); }
            set
            {
                ViewState[Constantes.SUBJECT_LABEL] = value;
            }
        }

        /// <summary>
        /// Label para el texto CreatedOn
        /// </summary>
        [Category("Evolution"), DefaultValue("ctlCreado")]
        [Localizable(true), Browsable(true)]
        [LocalizedDescription("ctlCreatedOnLabel")]
        public String CreatedOnLabel
        {
            get { return (ViewState[Constantes.CREATEDON_LABEL] == null ? Localizer.GetString(Constantes.CREATEDON_LABEL) : (String)ViewState[Constantes.CREATEDON_LABEL]); }
            set
            {
                ViewState[Constantes.CREATEDON_LABEL] = value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Event handler para el botón de Responder
        /// </summary>
        private event EventHandler EventReply;

        internal void AddReplyMessageHandler(EventHandler handler)
        {
            EventReply += handler;
        }

        internal void RemoveReplyMessageHandler(EventHandler handler)
        {
            EventReply -= handler;
        }

        /// <summary>
        /// Prepara el Mensaje a Responder
        /// </summary>
        public void PrepareReplyMessage()
        {
            // The event is raised with null sender and arguments, so handlers cannot use either to
            // find the viewer.
            if (EventReply != null)
                EventReply(null, null);
        }

        /// <summary>
        /// Event handler para el botón de Responder a Todos
        /// </summary>
        private event EventHandler EventReplyAll;

        internal void AddReplyAllMessageHandler(EventHandler handler)
        {
            EventReplyAll += handler;
        }

        internal void RemoveReplyAllMessageHandler(EventHandler handler)
        {
            EventReplyAll -= handler;
        }

        /// <summary>
        /// Prepara el Responde a todos
        /// </summary>
        public void PrepareReplyAllMessage()
        {
            if (EventReplyAll != null)
                EventReplyAll(null, null);
        }

        /// <summary>
        /// Event handler para el botón de Reenviar
        /// </summary>
        private event EventHandler EventForward;

        internal void AddForwardMessageHandler(EventHandler handler)
        {
            EventForward += handler;
        }

        internal void RemoveForwardMessageHandler(EventHandler handler)
        {
            EventForward -= handler;
        }

        /// <summary>
        /// Prepara el Reenviar
        /// </summary>
        public void PrepareForwardMessage()
        {
            if (EventForward != null)
                EventForward(null, null);
        }

        /// <summary>
        /// Turns an HTML view's linked resource (such as an inline image) into an attachment that
        /// keeps its ContentId so cid: references can still match it; it shares the resource's
        /// stream.
        /// </summary>
        void adjuntarAttachment(LinkedResource x)
        {
            _mail.Attachments.Add(new Attachment(x.ContentStream, x.ContentType) { ContentId = x.ContentId });
        }
    }    
}

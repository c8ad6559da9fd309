/*
 * Drives the Email control end to end through WebHost and checks the rendered HTML, the session's
 * "mailMessage" and the files left in the TestStore. The constructor writes the template,
 * attachment and signature files and seeds a transaction whose contact points at document 20, plus
 * document 21, both built by Mail. Page returns a builder that recreates the same configured
 * control on every request. Each test issues a GET before its POSTs so that view state exists, and
 * a Reply or Forward post has to come before the editor's fields can be posted. Send tests aim the
 * SMTP settings at a loopback TcpListener, with Receive answering as the server on a background
 * task.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using JalveTix.VisualEvolutionLibrary;
using MimeKit;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test runs the constructor again and gets its
/// own freshly seeded store.
/// </summary>
public class EmailTests
{
    // Templates, signature and server attachments: the stand-in resources read ~/ from the test folder.
    private static readonly string Resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "email-tests");

    /// <summary>
    /// TestStore's constructor sets FileStore.Folder, so this store is the one the control reads
    /// and writes until a later TestStore replaces it.
    /// </summary>
    private readonly TestStore store = new TestStore();

    public EmailTests()
    {
        // The folders are created first because File.WriteAllText does not create missing
        // directories.
        Directory.CreateDirectory(Path.Combine(Resources, "templates"));
        Directory.CreateDirectory(Path.Combine(Resources, "attachments"));
        // The file name without its extension becomes the subject when a subject is empty, so this
        // one yields "Aviso de cobro".
        File.WriteAllText(Path.Combine(Resources, "templates", "Aviso de cobro.txt"), "Le recordamos el recibo pendiente.");
        File.WriteAllText(Path.Combine(Resources, "attachments", "condiciones.txt"), "Condiciones generales");
        File.WriteAllText(Path.Combine(Resources, "firma.htm"), "<p>Ana García</p>");
        // The transaction points at contact 20 and contact 20 at document 20, so a viewer with no
        // IdDocument shows document 20. Documents 20 and 21 declare the two MIME type spellings
        // text/rfc822 and message/rfc822, and both must be read as mail.
        store.Write("transaction.txt", "IdTransaccion=1001\nIdContacto=20\n")
            .Write("agent.txt", "IdAgente=7\nIdSesionAgente=5001\n")
            .Write("contacts/20.txt", "IdDocumento=20\nCanal=ASINCRONO\nOrigen=maria.lopez@example.com\n")
            .Write("documents/20.txt", "MimeType=text/rfc822\nSubject=Siniestro\n")
            .Write("documents/20.properties.txt", "MessageId=<m20@example.com>\n")
            .Write("documents/20.content", Mail("maria.lopez@example.com", "Siniestro", new TextPart("html") { Text = "<p>Adjunto el parte.</p>" }, "parte.txt"))
            .Write("documents/21.txt", "MimeType=message/rfc822\nSubject=Cuenta\n")
            .Write("documents/21.content", Mail("pedro.ruiz@example.com", "Cuenta", new TextPart("plain") { Text = "Les envío el certificado." }, "certificado.csv"));
    }

    /// <summary>
    /// Builds a multipart/mixed mail with the given body first and then a text/plain attachment
    /// containing "datos", addressed to a fixed recipient. MimeKit serializes it to bytes so it can
    /// be written as a document's content.
    /// </summary>
    private static byte[] Mail(string from, string subject, MimeEntity body, string attachment)
    {
        var mixed = new Multipart("mixed") { body, new MimePart("text", "plain") { FileName = attachment, Content = new MimeContent(new MemoryStream(Encoding.UTF8.GetBytes("datos"))) } };
        var message = new MimeMessage(new[] { MailboxAddress.Parse(from) }, new[] { MailboxAddress.Parse("atencion@example.com") }, subject, mixed);
        var bytes = new MemoryStream();
        message.WriteTo(bytes);
        return bytes.ToArray();
    }

    // The Email control as a page's markup gives it.
    private static Action<System.Web.UI.Page, System.Web.UI.Control> Page(long idDocument = -1, int port = 25)
    {
        // WebHost calls the delegate on each request with the page and form. ID "mail" produces
        // the "mail$" prefix used in posted field names. An idDocument of -1 leaves the viewer on
        // the transaction's document, and the port parameter lets the send tests reach their
        // listener.
        return (page, form) =>
        {
            var mail = new Email { ID = "mail" };
            mail.Viewer.IdDocument = idDocument;
            mail.Viewer.DocumentPropertiesVisible = true;
            mail.Editor.Headers.From.Text = "atencion@example.com";
            mail.Editor.SmtpServer.Host = "127.0.0.1";
            mail.Editor.SmtpServer.Port = port;
            // These "~/" paths resolve against the application folder, where the constructor wrote
            // the email-tests files.
            mail.Editor.SignatureFile = "~/email-tests/firma.htm";
            mail.Editor.Templates.ResourcesUrl = "~/email-tests/templates";
            mail.Editor.Attachments.ServerAttachments.ResourcesUrl = "~/email-tests/attachments";
            form.Controls.Add(mail);
        };
    }

    /// <summary>
    /// Finds the first name="..." attribute and cuts out the whole tag around it, from the
    /// preceding '&lt;' to the next '&gt;'. It then returns the HTML-decoded value attribute, or ""
    /// when there is none. The name must appear in the HTML. The constant 7 is the length of
    /// value=". For example, &lt;input name="x" value="RE: Siniestro" /&gt; gives "RE: Siniestro".
    /// </summary>
    private static string Value(string html, string name)
    {
        int at = html.IndexOf("name=\"" + name + "\"", StringComparison.Ordinal);
        string input = html.Substring(html.LastIndexOf('<', at), html.IndexOf('>', at) - html.LastIndexOf('<', at));
        int value = input.IndexOf("value=\"", StringComparison.Ordinal);
        return value < 0 ? "" : HttpUtility.HtmlDecode(input.Substring(value + 7, input.IndexOf('"', value + 7) - value - 7));
    }

    [Fact]
    public void ViewerShowsTheTransactionsMailAndAnEmlWithHeadersPropertiesAttachmentLinksAndBody()
    {
        var host = new WebHost();
        bool preRendered = false;
        // The page builder is wrapped so a handler can be hooked onto the Email control, which is
        // the form's first control, to prove PreRender ran.
        string html = host.Get((page, form) => { Page()(page, form); form.Controls[0].PreRender += (s, e) => preRendered = true; });
        Assert.True(preRendered);
        Assert.Contains("maria.lopez@example.com", html);
        Assert.Contains("&lt;m20@example.com&gt;", html);
        // The link to attachment index 0 of document 20 shows that attachment links carry the
        // document id.
        Assert.Contains("?cid=0&idd=20", html);
        Assert.Contains("parte.txt</a>", html);
        Assert.Contains("DecryptViewer.aspx?idd=20", html);
        // A viewer created with no IdDocument falls back to the transaction's document 20, and its
        // Text is the HTML body.
        Assert.Contains("Adjunto el parte.", new DocumentViewerEmail().Text);

        html = host.Get(Page(21));
        Assert.Contains("pedro.ruiz@example.com", html);
        Assert.Contains("?cid=0&idd=21", html);
        Assert.Contains("certificado.csv</a>", html);
        Assert.Contains("Les envío el certificado.", new DocumentViewerEmail { IdDocument = 21 }.Text);

        // An image that the body shows by cid: is no attachment of the list.
        var image = new MimePart("image", "png") { ContentId = "foto.png", FileName = "foto.png", Content = new MimeContent(new MemoryStream(new byte[1])) };
        store.Write("documents/22.txt", "MimeType=text/rfc822\n")
            .Write("documents/22.content", Mail("maria.lopez@example.com", "Foto", new MultipartRelated { new TextPart("html") { Text = "<img src=\"cid:foto.png\">" }, image }, "parte.txt"));
        html = host.Get(Page(22));
        Assert.Contains("parte.txt</a>", html);
        Assert.DoesNotContain("foto.png</a>", html);
    }

    [Fact]
    public void ViewerReadsAMailWithNoSenderOrDateAndAnHtmlViewInTheCharsetThatItDeclares()
    {
        // This raw message has no From or Date header. The viewer must leave those properties null
        // and list the recipient followed by the "; " separator.
        store.Write("documents/23.txt", "MimeType=text/rfc822\n")
            .Write("documents/23.content", "To: pedro.ruiz@example.com\r\nSubject: Aviso\r\n\r\nSin remitente ni fecha.\r\n");
        Assert.Contains("pedro.ruiz@example.com; ", new WebHost().Get(Page(23)));
        var viewer = new DocumentViewerEmail { IdDocument = 23 };
        Assert.Contains("Sin remitente ni fecha.", viewer.Text);
        Assert.Equal("pedro.ruiz@example.com; ", viewer.EmailHeaders.To);
        Assert.Null(viewer.EmailHeaders.From);
        Assert.Null(viewer.EmailHeaders.DateSent);

        // The HTML view's content type names no charset; its meta tag does.
        store.Write("documents/24.txt", "MimeType=text/rfc822\n").Write("documents/24.content", Encoding.GetEncoding("iso-8859-1").GetBytes(
            "Content-Type: multipart/related; boundary=b\r\n\r\n--b\r\nContent-Type: text/html\r\n\r\n" +
            "<meta charset=\"iso-8859-1\"><p>Señora García</p>\r\n" +
            "--b\r\nContent-Type: image/png\r\nContent-ID: <foto>\r\n\r\nx\r\n--b--\r\n"));
        Assert.Contains("<p>Señora García</p>", new DocumentViewerEmail { IdDocument = 24 }.Text);
    }

    [Fact]
    public void ViewerWithoutTheTransactionsContactShowsTheMailAndItsLoadError()
    {
        // This overwrites the transaction so it points at contact 99, which has no file. The
        // viewer still shows the explicitly chosen document 21 and adds the load error.
        store.Write("transaction.txt", "IdTransaccion=1001\nIdContacto=99\n");
        string html = new WebHost().Get(Page(21));
        Assert.Contains("pedro.ruiz@example.com", html);
        Assert.Contains("No se ha podido cargar el control:", html);
    }

    [Fact]
    public void ReplyAndForwardPrefillTheEditor()
    {
        var host = new WebHost();
        host.Get(Page());
        string html = host.Post(Page(), "mail$ForwardButton=Reenviar");
        Assert.EndsWith("Siniestro", Value(html, "mail$ctl00$txt_Subject"));
        Assert.Contains("alt=\"parte.txt\"", html);

        // The forward is left: the reply starts from no attachment, so none of the forward's goes out with it.
        host.Get(Page());
        html = host.Post(Page(), "mail$ReplyButton=Responder");
        Assert.Equal("maria.lopez@example.com", Value(html, "mail$ctl00$txt_To"));
        Assert.Equal("RE: Siniestro", Value(html, "mail$ctl00$txt_Subject"));
        Assert.Contains("Adjunto el parte.", HttpUtility.HtmlDecode(html));
        Assert.Empty(((System.Net.Mail.MailMessage)host.Context.Session["mailMessage"]).Attachments);
    }

    [Fact]
    public void ComposedMailGoesOutBySmtpWithItsAttachmentsAndIsStoredAsAnOutgoingContact()
    {
        // Port 0 lets the system choose a free port, which can only be read after Start. Receive
        // starts before the send because AcceptTcpClient blocks.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task<string> received = Task.Run(() => Receive(listener));

        var host = new WebHost();
        host.Get(Page(port: port));
        // Forwarding first means the outgoing mail carries parte.txt. The next post fills To and
        // the fck body and names the send button in __EVENTTARGET to raise its event.
        host.Post(Page(port: port), "mail$ForwardButton=Reenviar");
        string html = host.Post(Page(port: port), "mail$ctl00$txt_To=cliente@example.com", "mail$ctl00$fck=Le reenvío el parte.",
            "__EVENTTARGET=mail$ctl00$btnSendButton");

        Assert.Contains("Correo enviado correctamente.", html);
        // Waits up to ten seconds for the SMTP session to end with QUIT, then parses the received
        // DATA back into a message.
        Assert.True(received.Wait(10000));
        listener.Stop();
        MimeMessage sent = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(received.Result)));
        Assert.Equal("cliente@example.com", sent.To.Mailboxes.Single().Address);
        Assert.Contains("Le reenvío el parte.", sent.HtmlBody);
        Assert.Equal("parte.txt", ((MimePart)sent.Attachments.Single()).FileName);
        // The sent mail is stored as the next document, 22 after 20 and 21, and as contact 21 with
        // the outgoing direction.
        Assert.Contains("Subject=" + sent.Subject, store.Read("documents/22.txt"));
        Assert.Contains("Sentido=SALIENTE", store.Read("contacts/21.txt"));
    }

    [Fact]
    public void SendRetriedAfterAFailureGoesOutWithOneBodyAndItsInlineImageAsALinkedPart()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The first connection is dropped at once, so the first send fails.
        Task<string> received = Task.Run(() => { listener.AcceptTcpClient().Close(); return Receive(listener); });

        var host = new WebHost();
        host.Get(Page(port: port));
        host.Post(Page(port: port), "mail$ReplyButton=Responder");
        Action<System.Web.UI.Page, System.Web.UI.Control> compose = (page, form) =>
        {
            Page(port: port)(page, form);
            ((Email)form.Controls[0]).Editor.Text = "<p>Fotos:</p><img src=\"data:image/png;base64,iVBORw0KGgo=\"><img src=\"data:image/gif;base64,R0lGODlh\">";
        };
        Assert.DoesNotContain("Correo enviado correctamente.", host.Post(compose, "__EVENTTARGET=mail$ctl00$btnSendButton"));
        Assert.Contains("Correo enviado correctamente.", host.Post(compose, "__EVENTTARGET=mail$ctl00$btnSendButton"));

        Assert.True(received.Wait(10000));
        listener.Stop();
        MimeMessage sent = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(received.Result)));
        Assert.Single(sent.BodyParts.OfType<TextPart>(), p => p.IsHtml);
        // The image parts are taken in body order, so each data: URI is expected to be replaced by
        // the cid: of the matching linked part.
        string[] images = sent.BodyParts.OfType<MimePart>().Where(p => p.ContentType.MediaType == "image").Select(p => p.ContentId).ToArray();
        Assert.Equal("<p>Fotos:</p><img src=\"cid:" + images[0] + "\"><img src=\"cid:" + images[1] + "\">", sent.HtmlBody);
    }

    // A one-message SMTP server: its reply to each command, the DATA as it came.
    private static string Receive(TcpListener listener)
    {
        // Greets with 220, answers every command with 250 and answers DATA with 354. It reads DATA
        // lines until a lone "." and removes the stuffed leading dot from lines starting "..". The
        // lines are rejoined with CRLF. The loop ends on QUIT or when the stream closes, then
        // sends 221. Only the DATA text is returned.
        using (TcpClient client = listener.AcceptTcpClient())
        using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
        using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
        {
            var data = new StringBuilder();
            writer.WriteLine("220 test");
            for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
            {
                if (line.StartsWith("DATA"))
                {
                    writer.WriteLine("354 go on");
                    for (string text = reader.ReadLine(); text != "."; text = reader.ReadLine())
                        data.Append(text.StartsWith("..") ? text.Substring(1) : text).Append("\r\n");
                }
                writer.WriteLine("250 ok");
            }
            writer.WriteLine("221 bye");
            return data.ToString();
        }
    }

    /// <summary>
    /// The SMTP settings come back from view state as they were set: the default port where the page
    /// names none, and the user of a state that holds no port.
    /// </summary>
    [Fact]
    public void SmtpSettingsKeepTheirValuesAcrossPostbacks()
    {
        // The variable is reassigned on every request, so after the post it holds the control
        // rebuilt by that postback.
        Email mail = null;
        Action<System.Web.UI.Page, System.Web.UI.Control> page = (p, form) =>
        {
            form.Controls.Add(mail = new Email { ID = "mail" });
            mail.Editor.SmtpServer.Host = "127.0.0.1";
        };
        var host = new WebHost();
        host.Get(page);
        host.Post(page);
        // The page never sets a port, so after the round trip through view state the port must
        // equal DefaultSmtpPort.
        Assert.Equal(SmtpServer.DefaultSmtpPort, mail.Editor.SmtpServer.Port);

        // The bag tracks view state so that its Host and User entries are saved, while no Port is
        // ever set. The loaded server tracks too, so that its own save carries the loaded values
        // on to the second server.
        var bag = new System.Web.UI.StateBag();
        ((System.Web.UI.IStateManager)bag).TrackViewState();
        bag["Host"] = "smtp.example.com";
        bag["User"] = "agente";
        System.Web.UI.IStateManager loaded = new SmtpServer(), again = new SmtpServer();
        loaded.TrackViewState();
        loaded.LoadViewState(((System.Web.UI.IStateManager)bag).SaveViewState());
        again.LoadViewState(loaded.SaveViewState());
        Assert.Equal("agente", ((SmtpServer)again).User);
    }

    [Fact]
    public void MissingRecipientGivesItsMessageAndSendsNothing()
    {
        var host = new WebHost();
        host.Get(Page());
        host.Post(Page(), "mail$ReplyButton=Responder");
        // Posts an empty To with the send event. The error message must appear and no outgoing
        // document 22 may be written.
        string html = host.Post(Page(), "mail$ctl00$txt_To=", "__EVENTTARGET=mail$ctl00$btnSendButton");
        Assert.Contains("Falta el destinatario.", html);
        Assert.Null(store.Read("documents/22.txt"));
    }

    [Fact]
    public void AttachmentsFromTheServerFolderAreAddedAndRemovedInTheMailToSend()
    {
        var host = new WebHost();
        host.Get(Page());
        host.Post(Page(), "mail$ForwardButton=Reenviar");
        // Selecting condiciones.txt in the server attachments list posts back and adds it next to
        // the forwarded parte.txt, which makes two attachments.
        string html = host.Post(Page(), "__EVENTTARGET=mail$ctl00$ddlResourceListctlServAttachs", "mail$ctl00$ddlResourceListctlServAttachs=condiciones.txt");
        Assert.Contains("alt=\"condiciones.txt\"", html);
        Assert.Equal(2, ((System.Net.Mail.MailMessage)host.Context.Session["mailMessage"]).Attachments.Count);

        // Finds the remove button for condiciones.txt by taking the name attribute nearest before
        // its alt text. Posting name.x and name.y is how an image button click arrives.
        int at = html.IndexOf("alt=\"condiciones.txt\"", StringComparison.Ordinal);
        int name = html.LastIndexOf("name=\"", at, StringComparison.Ordinal) + 6;
        string button = html.Substring(name, html.IndexOf('"', name) - name);
        html = host.Post(Page(), button + ".x=1", button + ".y=1");
        Assert.DoesNotContain("alt=\"condiciones.txt\"", html);
        Assert.Equal("parte.txt", ((System.Net.Mail.MailMessage)host.Context.Session["mailMessage"]).Attachments.Single().Name);
    }

    [Fact]
    public void AttachmentShownInTheBodyLeavesTheListButNotTheMail()
    {
        var host = new WebHost();
        host.Get(Page());
        host.Post(Page(), "mail$ForwardButton=Reenviar");
        var mail = (System.Net.Mail.MailMessage)host.Context.Session["mailMessage"];
        string html = host.Post((page, form) =>
        {
            Page()(page, form);
            ((Email)form.Controls[0]).Editor.Text = "<img src=\"Resource.aspx?id=" + mail.Attachments[0].ContentId + "\">";
        });
        Assert.DoesNotContain("alt=\"parte.txt\"", html);
        Assert.Single(mail.Attachments);
    }

    [Fact]
    public void TemplateGoesBeforeTheBodyAndNamesAnEmptySubject()
    {
        var host = new WebHost();
        host.Get(Page());
        host.Post(Page(), "mail$ReplyButton=Responder");
        // With the subject empty and "Texto" as the body, choosing a template sets the subject to
        // the template's file name. The template text is also put directly in front of the body
        // with no separator.
        string html = host.Post(Page(), "mail$ctl00$txt_Subject=", "mail$ctl00$fck=Texto",
            "__EVENTTARGET=mail$ctl00$ddlResourceListTemplates", "mail$ctl00$ddlResourceListTemplates=Aviso de cobro.txt");
        Assert.Equal("Aviso de cobro", Value(html, "mail$ctl00$txt_Subject"));
        Assert.Contains("Le recordamos el recibo pendiente.Texto", html);
    }

    [Fact]
    public void CancelGoesBackToTheViewerWithTheEditorCleared()
    {
        var host = new WebHost();
        host.Get(Page());
        string html = host.Post(Page(), "mail$ForwardButton=Reenviar");
        // Enter in the last text box presses send alone.
        Assert.Contains("getElementById('mail_ctl00_btnSendButton').click();", html);
        Assert.DoesNotContain("getElementById('mail_ctl00_btnCancelar').click();", html);
        // Cancel brings back the viewer's buttons, removes the editor fields and empties the
        // session mail's attachments.
        html = host.Post(Page(), "mail$ctl00$btnCancelar=Cancelar");
        Assert.Contains("mail$ReplyButton", html);
        Assert.DoesNotContain("txt_To", html);
        Assert.Empty(((System.Net.Mail.MailMessage)host.Context.Session["mailMessage"]).Attachments);
    }

    [Fact]
    public void SignatureFileIsLoadedIntoAnEmptyBody()
    {
        // An editor with an empty body loads the signature file. It shows up HTML-encoded inside
        // the textarea, with í written as &#237;.
        string html = new WebHost().Get((page, form) =>
            form.Controls.Add(new Email_Editor { ID = "editor", SignatureFile = "~/email-tests/firma.htm" }));
        Assert.Contains("&lt;p&gt;Ana Garc&#237;a&lt;/p&gt;</textarea>", html);
    }
}

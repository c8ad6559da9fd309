/*
 * Renders the document controls on an in-process page and runs the download handler directly, both
 * over a `TestStore` of text files. Most tests seed the store with `Store()`, add controls to the
 * page's form through `WebHost.Get` or `Post`, and check the HTML. `Handle` drives
 * `DownloadHandler` with a `HandlerRequest`, which collects the response headers and body.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using JalveTix.VisualEvolutionLibrary;
using JalveTix.VisualEvolutionLibrary.Base;
using JalveTix.VisualEvolutionLibrary.HttpHandler;
using Xunit;
using ZALTEVAN.Comun.ZALTEVAN.ExtendedClases;

public class DocumentTests
{
    /// <summary>
    /// Seeds transaction 1, whose contact 10 points at document 10: a PDF with a subject, creation
    /// time, file name and content. Tests chain more `Write` calls onto the returned store.
    /// </summary>
    private static TestStore Store()
    {
        return new TestStore()
            .Write("transaction.txt", "IdTransaccion=1\nIdContacto=10\n")
            .Write("contacts/10.txt", "IdDocumento=10\nCanal=ASINCRONO\nOrigen=ana@example.com\nDestino=info@example.com\nTratado=False\n")
            .Write("documents/10.txt", "MimeType=application/pdf\nSubject=Informe\nCreatedOn=2024-05-06 09:00:00\n")
            .Write("documents/10.properties.txt", "FileName=informe.pdf\n")
            .Write("documents/10.content", "%PDF-1.4 informe");
    }

    [Fact]
    public void SummaryListsHeadersAndPropertiesWithItsButtons()
    {
        // This summary has no `IdDocument`, so the assertions expect it to reach document 10
        // through the transaction's contact 10.
        Store();
        string html = new WebHost().Get((page, form) => form.Controls.Add(new Document_Summary { ID = "Summary" }));

        Assert.Contains(">ana@example.com<", html);
        Assert.Contains(">Informe<", html);
        Assert.Contains(">informe.pdf<", html);
        // The summary's child buttons are named with the summary's ID, then `$`, then the button's
        // own name.
        Assert.Contains("name=\"Summary$Document_OpenButton\"", html);
        Assert.Contains("name=\"Summary$Document_TreatedButton\" value=\"Marcar como leído\"", html);
    }

    [Fact]
    public void SummaryOfAGivenDocumentReadsItUnderItsWholeId()
    {
        // 3000000000 is above `Int32.MaxValue` (2147483647), so finding "Queja" shows the id
        // reached the store without being cut down to 32 bits.
        Store().Write("documents/3000000000.txt", "Subject=Queja\n").Write("documents/3000000000.content", "texto");
        string html = new WebHost().Get((page, form) => form.Controls.Add(new Document_Summary { ID = "Summary", IdDocument = 3000000000 }));

        Assert.Contains(">Queja<", html);
    }

    [Fact]
    public void SummariesShowTheirLoadErrorInTheirOwnLabel()
    {
        TestStore store = Store();
        var host = new WebHost();
        Action<System.Web.UI.Page, System.Web.UI.Control> build = (page, form) =>
        {
            form.Controls.Add(new Document_Summary { ID = "Summary" });
            form.Controls.Add(new Documento_Summary { ID = "Resumen" });
        };
        host.Get(build);
        // Between the first request and the postback, contact 10 is pointed at document 19, which
        // has no files. The two summaries then each put a different message in their own italic
        // span.
        store.Write("contacts/10.txt", "IdDocumento=19\n");
        string html = host.Post(build);
        Assert.Contains("<span style=\"font-style:italic;\">Se han producido errores: No se ha encontrado el documento.</span>", html);
        Assert.Contains("<span style=\"font-style:italic;\">Error al cargar el documento Error al cargar el documento inicial.</span>", html);

        // A fresh `TestStore` on a first request still gives the Spanish summary its load error,
        // not only on postback.
        new TestStore();
        Assert.Contains("<span style=\"font-style:italic;\">Error al cargar el documento Error al cargar el documento inicial.</span>", new WebHost().Get(build));
    }

    [Fact]
    public void OpenButtonSendsTheBrowserToTheHandlerForTheDocumentsBytes()
    {
        Store();
        var host = new WebHost();
        Action<System.Web.UI.Page, System.Web.UI.Control> build = (page, form) =>
        {
            form.Controls.Add(new Documento_OpenButton { ID = "Open", IdDocument = 10 });
            form.Controls.Add(new Document_OpenButton { ID = "Missing", IdDocument = 19 });
        };
        // Document 19 has no files, so the `Missing` button is rendered disabled, with a title
        // saying why.
        Assert.Matches("name=\"Missing\"[^>]*disabled=\"disabled\"[^>]*title=\"El documento no existe.\"", host.Get(build));

        // The form field `Open` carrying the button's caption counts as a click on it, and the
        // response is a redirect to the handler.
        host.Post(build, "Open=Abrir documento");
        string location = host.Context.Response.RedirectLocation;
        Assert.EndsWith("DownloadHandler.ashx?IdDocument=10&resource=inline", location);

        // The query string after `?` is replayed through `Handle`. The stored bytes come back as
        // an attachment whose `filename*` parameter is UTF-8 encoded.
        var response = Handle(location.Substring(location.IndexOf('?') + 1));
        Assert.Equal("%PDF-1.4 informe", response.Body);
        Assert.Contains("Content-Disposition: attachment; filename*=UTF-8''informe.pdf", response.Headers);
        Assert.Contains("Content-Type: application/pdf", response.Headers);
    }

    [Fact]
    public void OpenButtonsInInternetExplorerSendTheBrowserStraightToTheHandler()
    {
        Store();
        var host = new WebHost { UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)" };
        Action<System.Web.UI.Page, System.Web.UI.Control> build = (page, form) =>
        {
            form.Controls.Add(new Document_OpenButton { ID = "Open" });
            form.Controls.Add(new Documento_OpenButton { ID = "Abrir" });
        };
        string html = host.Get(build);
        // With an MSIE user agent, each button gets client script that navigates to the handler.
        // The two button types emit different paths and script forms, HTML-encoded inside the
        // attribute.
        Assert.Contains("window.location.href = &#39;/HttpHandler/DownloadHandler.ashx?IdDocument=10&amp;resource=inline&#39;", html);
        Assert.Contains("window.location =&#39;/DownloadHandler.ashx?IdDocument=10&amp;resource=inline&#39;", html);

        // With an empty store no document is found, so both buttons are disabled.
        new TestStore();
        Assert.Matches("name=\"Open\"[^>]*disabled=\"disabled\"[\\s\\S]*name=\"Abrir\"[^>]*disabled=\"disabled\"", host.Get(build));
    }

    [Fact]
    public void OpenButtonsForAGivenDocumentAreEnabledWhenItHasContentWhateverTheContact()
    {
        // Neither transaction nor contact files exist, so the buttons resolve documents only by
        // `IdDocument`. Document 13 has metadata but no content file.
        new TestStore().Write("documents/10.txt", "MimeType=application/pdf\n").Write("documents/10.content", "%PDF").Write("documents/13.txt", "MimeType=text/plain\n");
        string html = new WebHost().Get((page, form) =>
        {
            form.Controls.Add(new Document_OpenButton { ID = "Open", IdDocument = 10 });
            form.Controls.Add(new Documento_OpenButton { ID = "Abrir", IdDocument = 10 });
            form.Controls.Add(new Document_OpenButton { ID = "OpenEmpty", IdDocument = 13 });
            form.Controls.Add(new Documento_OpenButton { ID = "AbrirEmpty", IdDocument = 13 });
        });

        Assert.DoesNotMatch("name=\"(Open|Abrir)\"[^>]*disabled", html);
        Assert.Matches("name=\"OpenEmpty\"[^>]*disabled=\"disabled\"", html);
        Assert.Matches("name=\"AbrirEmpty\"[^>]*disabled=\"disabled\"", html);
    }

    [Fact]
    public void TreatedButtonOffersTheOppositeStateAndAClickSavesIt()
    {
        TestStore store = Store();
        var host = new WebHost();
        Action<System.Web.UI.Page, System.Web.UI.Control> build = (page, form) => form.Controls.Add(new Documento_TreatedButton { ID = "Treated" });
        // The caption offers the state the contact is not in: `Tratado=False` gives "Marcar como
        // tratado".
        Assert.Contains("value=\"Marcar como tratado\"", host.Get(build));

        // Posting that caption saves `Tratado=True` to the contact and flips the caption.
        Assert.Contains("value=\"Marcar como no tratado\"", host.Post(build, "Treated=Marcar como tratado"));
        Assert.Contains("Tratado=True", store.Read("contacts/10.txt"));
    }

    [Fact]
    public void TreatedButtonWrapperKeepsTheCaptionAndVisibilityItWasMadeWith()
    {
        Store();
        var shown = new HcTreatedButton("Shown", "Tratar", "Destratar");
        // The fourth argument `false` builds the wrapper hidden; its button must then leave no
        // `doc_Hidden` markup on the page.
        var hidden = new HcTreatedButton("Hidden", "Tratar", "Destratar", false);
        string html = new WebHost().Get((page, form) =>
        {
            form.Controls.Add(shown.buttonControl);
            form.Controls.Add(hidden.buttonControl);
        });

        Assert.Equal("Tratar", shown.Text);
        Assert.Contains("value=\"Tratar\"", html);
        Assert.False(hidden.Visible);
        Assert.DoesNotContain("doc_Hidden", html);
    }

    [Fact]
    public void HandlerServesAStoredMailsHtmlWithItsInlineImagePointingBackAtTheHandler()
    {
        // Raw MIME under `message/rfc822`: an HTML part refers to `cid:file-logo.png`, and a PNG
        // part carries that Content-ID.
        Store().Write("documents/11.txt", "MimeType=message/rfc822\n").Write("documents/11.properties.txt", "FileName=parte.eml\n")
            .Write("documents/11.content", "Content-Type: multipart/related; boundary=b\r\n\r\n--b\r\nContent-Type: text/html; charset=utf-8\r\n\r\n"
                + "<p>Daños</p><img src=\"cid:file-logo.png\">\r\n--b\r\nContent-Type: image/png\r\nContent-Disposition: inline; filename=file-logo.png\r\n"
                + "Content-ID: <file-logo.png>\r\n\r\nPNG\r\n--b--\r\n");

        string html = Handle("IdDocument=11&resource=html").Body;
        // The `cid:` reference is rewritten into a handler URL that asks for that attachment by
        // file name.
        Assert.Contains("<p>Daños</p><img src=\"/DownloadHandler.ashx?IdDocument=11&resource=attachment&FileName=file-logo.png\">", html);
        Assert.Equal("PNG", Handle("IdDocument=11&resource=attachment&FileName=file-logo.png").Body);
    }

    [Fact]
    public void HandlerServesOneAttachmentOfASerializedMailByContentIdOrPosition()
    {
        var mail = new MailMessage("ana@example.com", "info@example.com", "Presupuesto", "Adjunto");
        mail.Attachments.Add(new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("uno")), "uno.txt") { ContentId = "c1" });
        mail.Attachments.Add(new Attachment(new MemoryStream(Encoding.ASCII.GetBytes("dos")), "dos.txt"));
        // This content is a `SerializableMailMessage`'s bytes stored under `text/rfc822`, unlike
        // document 11's raw MIME text.
        Store().Write("documents/12.txt", "MimeType=text/rfc822\n").Write("documents/12.content", new SerializableMailMessage(mail).GetByteArray());

        Assert.Equal("uno", Handle("IdDocument=12&resource=attachment&contentId=c1").Body);
        // Position counts from zero: 1 selects `dos.txt`, the attachment with no content ID.
        var second = Handle("IdDocument=12&resource=attachment&Position=1");
        Assert.Equal("dos", second.Body);
        Assert.Contains("filename*=UTF-8''dos.txt", second.Headers);
    }

    [Fact]
    public void HandlerGivesTheErrorWithoutResourceOrForAMissingDocument()
    {
        Store();
        // Without a `resource` parameter the answer is this message, even though document 10
        // exists.
        Assert.Equal("No resource requested available!", Handle("IdDocument=10").Body);
        Assert.Equal("No document to download", Handle("IdDocument=19&resource=inline").Body);
        Assert.Equal("No document to download", Handle("IdDocument=19&resource=html").Body);
        new TestStore();
        // Neither `IdDocument` nor any stored file: still the missing-document message.
        Assert.Equal("No document to download", Handle("resource=inline").Body);
    }

    /// <summary>Runs the download handler in-process for one query, as the site's registration does.</summary>
    private static HandlerRequest Handle(string query)
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");
        var request = new HandlerRequest(query);
        var context = new HttpContext(request);
        // The new context is made current before `ProcessRequest`, so code reading
        // `HttpContext.Current` during the request sees this one.
        HttpContext.Current = context;
        new DownloadHandler().ProcessRequest(context);
        // The response is buffered; `Flush` pushes headers and body through the worker request's
        // send overrides, which fill `Body` and `Headers`.
        context.Response.Flush();
        return request;
    }

    /// <summary>
    /// A worker request for `DownloadHandler.ashx` with the given query. Its output writer is
    /// `TextWriter.Null` because the overrides below capture everything the response sends.
    /// </summary>
    private sealed class HandlerRequest : SimpleWorkerRequest
    {
        private readonly MemoryStream body = new MemoryStream();
        private readonly StringBuilder headers = new StringBuilder();

        public HandlerRequest(string query) : base("DownloadHandler.ashx", query, TextWriter.Null)
        {
        }

        /// <summary>
        /// The body is decoded as UTF-8, so comparing it with strings works for the text content
        /// these tests store.
        /// </summary>
        public string Body { get { return Encoding.UTF8.GetString(body.ToArray()); } }

        public string Headers { get { return headers.ToString(); } }

        public override void SendKnownResponseHeader(int index, string value)
        {
            // Known headers are turned into their names and logged like unknown ones, so `Headers`
            // holds each header as one "Name: value" line.
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            headers.Append(name).Append(": ").Append(value).Append('\n');
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            body.Write(data, 0, length);
        }
    }
}

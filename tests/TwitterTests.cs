/*
 * Exercises the Twitter control. The viewer renders a stored tweet from its JSON content and
 * properties. The reply, DM and retweet buttons open an editor whose send stores a new document
 * and contact, a failed send stores nothing, and the favourite button toggles the stored state.
 * TweetStore seeds transaction 7 with contact 40, whose document 40 is the tweet. Twitter rebuilds
 * the configured control on each request, and Send performs the GET, the button post and the final
 * send post in that order.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using JalveTix.VisualEvolutionLibrary;
using Xunit;

public class TwitterTests
{
    /// <summary>
    /// The text mixes a mention, a hashtag and a link, which the viewer renders differently: the
    /// '#' is dropped and the URL becomes an anchor.
    /// </summary>
    private const string Text = "Hola @soporte, no llega #envio https://example.com/p/1";

    private static TestStore TweetStore()
    {
        return new TestStore()
            .Write("transaction.txt", "IdTransaccion=7\nIdContacto=40\n")
            .Write("agent.txt", "IdSesionAgente=5\n")
            .Write("contacts/40.txt", "IdDocumento=40\nCanal=Twitter\n")
            .Write("documents/40.txt", "MimeType=application/json\nSubject=Pedido\n")
            .Write("documents/40.properties.txt", "userName=Lucía\nscreenName=lucia\nuserId=22\nid_tweet=99\n"
                + "dateSent=2024-05-03 10:15:00\nisFavorite=False\nTexto=" + Text + "\nSender_Name=Lucía\n")
            .Write("documents/40.content", "{\"text\":\"" + Text + "\",\"entities\":{\"media\":[{\"media_url\":\"https://example.com/m.jpg\"}]}}");
    }

    /// <summary>
    /// Passing an empty accessToken is how the failure test makes a send fail.
    /// </summary>
    private static System.Action<Page, Control> Twitter(string accessToken = "soporte-token", long idDocument = -1)
    {
        return (page, form) =>
        {
            var twitter = new Twitter { ID = "tw" };
            twitter.Viewer.IdDocument = idDocument;
            twitter.Editor.TwitterTokens.AccessToken = accessToken;
            twitter.Editor.TwitterTokens.ConsumerSecret = "consumer-secret";
            twitter.Editor.TwitterTokens.AccessTokenSecret = "access-secret";
            form.Controls.Add(twitter);
        };
    }

    private static string Send(WebHost host, string button, string text, string accessToken = "soporte-token", long idDocument = -1)
    {
        host.Get(Twitter(accessToken, idDocument));
        string html = host.Post(Twitter(accessToken, idDocument), "tw$" + button + "=x");
        // The textarea and send button names are read from the returned HTML because they are
        // generated inside the control's naming container.
        string textBox = Regex.Match(html, "<textarea[^>]*name=\"([^\"]*)\"").Groups[1].Value;
        return host.Post(Twitter(accessToken, idDocument), textBox + "=" + text, Regex.Match(html, "name=\"(tw\\$[^\"]*btnSendButton)\"").Groups[1].Value + "=Enviar");
    }

    [Fact]
    public void ShowsTheTweetWithItsLinksMediaAndButtons()
    {
        TweetStore();
        bool preRendered = false;
        string html = new WebHost().Get((page, form) => { Twitter()(page, form); form.Controls[0].PreRender += (s, e) => preRendered = true; });

        Assert.True(preRendered);
        Assert.Contains("<h1 style=\"font-weight: bolder;\">Luc&#237;a</h1><p>@lucia</p>", html);
        Assert.Contains("href=\"https://twitter.com/lucia/status/99\"", html);
        Assert.Contains("Hola @soporte, no llega envio  <a target=\"_blank\" href=\"https://example.com/p/1\"", html);
        Assert.Contains("src=\"https://example.com/m.jpg\"", html);
        Assert.Contains("03/05/2024 10:15", html);
        foreach (string button in new[] { "replyButton\" value=\"Responder\"", "dmButton", "rtButton", "fvButton\" value=\"Fv\"" })
            Assert.Contains("name=\"tw$" + button, html);
        Assert.DoesNotContain("<textarea", html);
        // Decodes the base64 view state as UTF-8 to show that the access token is kept in it but
        // neither secret value is.
        string viewState = Encoding.UTF8.GetString(System.Convert.FromBase64String(HttpUtility.HtmlDecode(Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value)));
        Assert.Contains("soporte-token", viewState);
        Assert.DoesNotContain("secret", viewState);
    }

    [Theory]
    [InlineData("replyButton", "Lo revisamos", "Lo revisamos")]
    [InlineData("dmButton", "Por privado", "Por privado")]
    [InlineData("rtButton", "Gracias", "Gracias" + "xlaOsNaPcU6t4q9WP8TqJQ" + "https://twitter.com/22/status/99")]
    public void AnswerIsPostedAndStoredWithAnIncomingTwitterContact(string button, string text, string sentText)
    {
        TestStore store = TweetStore();
        string html = Send(new WebHost(), button, text);

        Assert.Contains("Tweet enviado correctamente.", html);
        // The answer is stored as document 41, the one after the seeded 40.
        Assert.Contains("Subject=" + text + "\n", store.Read("documents/41.txt"));
        Assert.Contains("=" + sentText + "\n", store.Read("documents/41.properties.txt"));
        string contact = store.Read("contacts/41.txt");
        Assert.Contains("IdDocumento=41\n", contact);
        Assert.Contains("IdTransaccion=7\n", contact);
        Assert.Contains("Sentido=Entrante\nCanal=Twitter\n", contact);
    }

    [Fact]
    public void AFailedSendShowsTheErrorAndStoresNothing()
    {
        TestStore store = TweetStore();
        string html = Send(new WebHost(), "replyButton", "Lo revisamos", "");

        Assert.Contains("Error al enviar el tweet", html);
        // After a failure the typed text stays in the textarea so it can be sent again.
        Assert.Contains("Lo revisamos</textarea>", html);
        Assert.Null(store.Read("documents/41.txt"));
    }

    [Fact]
    public void FavouriteButtonFlipsTheStoredState()
    {
        TestStore store = TweetStore();
        var host = new WebHost();
        host.Get(Twitter());

        Assert.Contains("name=\"tw$fvButton\" value=\"UnFv\"", host.Post(Twitter(), "tw$fvButton=Fv"));
        Assert.Contains("isFavorite=True", store.Read("documents/40.properties.txt"));
        Assert.Contains("name=\"tw$fvButton\" value=\"Fv\"", host.Post(Twitter(), "tw$fvButton=UnFv"));
        Assert.Contains("isFavorite=False", store.Read("documents/40.properties.txt"));
    }

    [Fact]
    public void AViewerOnAnotherStoredTweetShowsItsQuotedMediaAndActsOnThatTweet()
    {
        // Document 42 has its own media plus media inside quoted_status. The quoted image must
        // render before the tweet's own image.
        TestStore store = TweetStore()
            .Write("documents/42.txt", "MimeType=application/json\nSubject=Cita\n")
            .Write("documents/42.properties.txt", "userId=33\nid_tweet=77\ndateSent=2024-05-04 09:00:00\nisFavorite=False\n")
            .Write("documents/42.content", "{\"text\":\"Mirad\",\"quoted_status\":{\"extended_tweet\":{\"extended_entities\":"
                + "{\"media\":[{\"media_url\":\"https://example.com/q.jpg\"}]}}},\"entities\":{\"media\":[{\"media_url\":\"https://example.com/m.jpg\"}]}}");
        var host = new WebHost();
        Assert.Contains("src=\"https://example.com/q.jpg\" /><img class=\"htmlgen-timeline-item-media-image\" src=\"https://example.com/m.jpg\"", host.Get(Twitter(idDocument: 42)));

        // Favouriting while viewing 42 changes only 42's properties. The retweet builds its URL
        // from 42's userId 33 and id_tweet 77 and is stored as document 43.
        host.Post(Twitter(idDocument: 42), "tw$fvButton=Fv");
        Assert.Contains("isFavorite=True", store.Read("documents/42.properties.txt"));
        Assert.Contains("isFavorite=False", store.Read("documents/40.properties.txt"));
        Send(host, "rtButton", "Gracias", idDocument: 42);
        Assert.Contains("https://twitter.com/33/status/77\n", store.Read("documents/43.properties.txt"));
    }

    [Fact]
    public void TweetReadsTheTransactionsDocument()
    {
        TweetStore();
        Tweet tweet = null;
        // A Viewer with no IdDocument reads the transaction's document 40. It is read inside a GET
        // so that it runs during a request.
        new WebHost().Get((page, form) => tweet = new Twitter().Viewer.Tweet);

        Assert.Equal(Text, tweet.Text);
        Assert.Equal("Lucía", tweet.SenderName);
        Assert.Equal("lucia", tweet.SenderScreenName);
    }
}

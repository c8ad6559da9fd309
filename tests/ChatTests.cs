/*
 * Tests the chat controls against a store seeded with one transaction whose contact holds a chat
 * document. Each test rebuilds that store, renders a page holding a Chat or Chat_Viewer through a
 * WebHost, then checks the HTML or the values the control's calls returned. The strings the
 * controls hide are compared through Hidden, so no assertion spells them out. A server URL that
 * cannot be reached drives the disconnected and failed-call paths.
 */
using System.Text.RegularExpressions;
using JalveTix.VisualEvolutionLibrary;
using Xunit;

public class ChatTests
{
    // The code asks for its hidden strings by id; each stands as its placeholder ("s" + 8 hex digits).
    private static string Hidden(int id)
    {
        // "x8" prints all 32 bits of the id as eight lowercase hex digits, negatives in two's
        // complement: Hidden(-1) is "sffffffff" and Hidden(255) is "s000000ff".
        return "s" + id.ToString("x8");
    }

    // The transaction's contact 30 holds chat document 30 with these properties.
    private static TestStore ChatStore(string properties)
    {
        // Writes the transaction, agent, contact and document records that the chat controls read.
        // The properties argument becomes the document's property file, so each test chooses which
        // hidden keys and values the chat document carries. The store is returned so a test can
        // add more files, as the viewer test adds a dialog file.
        return new TestStore()
            .Write("transaction.txt", "IdTransaccion=3001\nIdContacto=30\n")
            .Write("agent.txt", "IdAgente=7\nNombre=Ana\nApellido1=García\n")
            .Write("contacts/30.txt", "IdDocumento=30\nCanal=7\n")
            .Write("documents/30.txt", "MimeType=text/html\nSubject=Chat\n")
            .Write("documents/30.content", "<p>Transcripción guardada</p>")
            .Write("documents/30.properties.txt", properties);
    }

    private static string Frame(string html)
    {
        // Takes the text of the first element whose tag is that hidden string, up to the next
        // closing tag. With no match, Groups[1].Value is empty, so a missing frame fails the
        // assertions instead of throwing.
        return Regex.Match(html, "<" + Hidden(-507864406) + "[^>]*>(.*?)</").Groups[1].Value;
    }

    [Fact]
    public void ChatPanelIsDisconnectedWithoutAServerUrlAndFramesTheChatWithTheControlsUrl()
    {
        // Only the chat key is set and no server URL property, so the frame starts with the first
        // URL form. The page carries value="True" even though ChatDisconnected starts false.
        ChatStore(Hidden(-507866169) + "=chat-30\n");

        string html = new WebHost().Get((page, form) => form.Controls.Add(new Chat { ID = "chat", ChatDisconnected = false }));
        Assert.StartsWith(Hidden(-507866711) + Hidden(-507867096), Frame(html));
        Assert.Contains("value=\"True\"", html);

        // With WebChatPrivateURL set, the frame's text is the control's ID placed twice between
        // three hidden pieces, and the page carries value="False".
        html = new WebHost().Get((page, form) => form.Controls.Add(
            new Chat { ID = "chat", ChatDisconnected = false, WebChatPrivateURL = "http://127.0.0.1:1/" }));
        Assert.Equal(Hidden(-507865809) + "chat" + Hidden(-507865660) + "chat" + Hidden(-507866753), Frame(html));
        Assert.Contains("value=\"False\"", html);
    }

    [Fact]
    public void ChatServerCallsReturnTheirFailureWhenTheServerCannotBeReached()
    {
        // This time the document names a server URL, so the calls below go to that server and fail
        // to reach it.
        ChatStore(Hidden(-507866169) + "=chat-30\n" + Hidden(-507866124) + "=http://127.0.0.1:1/\n");
        Chat chat = null;
        string conversation = null;
        bool saved = true, sent = true, disconnected = true;

        new WebHost().Get((page, form) =>
        {
            form.Controls.Add(chat = new Chat { ID = "chat", ChatDisconnected = false });
            // The calls run in the page's Load handler, once the control sits in the form of a
            // live page.
            page.Load += (s, e) =>
            {
                conversation = chat.GetConversation();
                saved = chat.SaveConversation();
                sent = chat.SendMessage("Un momento, por favor.");
                disconnected = chat.Disconnect();
            };
        });

        // On failure GetConversation still returns non-empty text, each bool call returns false,
        // and the control ends marked disconnected.
        Assert.NotEmpty(conversation);
        Assert.False(saved || sent || disconnected);
        Assert.True(chat.ChatDisconnected);
    }

    [Fact]
    public void ChatViewerShowsTheDialogsMessagesByKindElseTheDocumentsOwnContent()
    {
        // The five messages give the viewer different kinds to render: one from the user named by
        // a hidden string, one with an image attachment, one whose content starts with a hidden
        // prefix, one from a "bot-" account, and one with a hidden content format.
        ChatStore(Hidden(-507860045) + "=dlg-30\n").Write("dialogs/dlg-30.json", "["
            + "{\"User\":\"" + Hidden(-507860452) + "\",\"Content\":\"Hola\"},"
            + "{\"User\":\"lucia\",\"Content\":\"Foto\",\"Attachments\":[{\"Type\":\"image/png\",\"FileName\":\"f.png\",\"Content\":\"https://example.com/f.png\"}]},"
            + "{\"User\":\"lucia\",\"Content\":\"" + Hidden(-507862491) + "cerrar\"},"
            + "{\"User\":\"bot-" + Hidden(-507860452) + "\",\"Content\":\"Encuesta\"},"
            + "{\"User\":\"lucia\",\"Content\":\"5\",\"ContentFormat\":\"" + Hidden(-507862407) + "\"}]");

        bool preRendered = false;
        string html = new WebHost().Get((page, form) =>
        {
            var viewer = new Chat_Viewer { ID = "viewer", ShowProperties = true };
            // Hooking PreRender proves the viewer raises it during the page's life.
            viewer.PreRender += (s, e) => preRendered = true;
            form.Controls.Add(viewer);
        });
        Assert.True(preRendered);
        // The messages render as four hidden strings in a row inside one div, the middle one
        // twice; ShowProperties also puts the dialog id in a span.
        Assert.Contains(">" + Hidden(-507861572) + Hidden(-507862208) + Hidden(-507862208) + Hidden(-507861360) + "</div>", html);
        Assert.Contains(">dlg-30</span>", html);

        // A chat document with no dialog id makes the viewer fall back to the document's own
        // stored content.
        ChatStore(Hidden(-507866169) + "=chat-30\n" + Hidden(-507866124) + "=http://127.0.0.1:1/\n");
        html = new WebHost().Get((page, form) => form.Controls.Add(new Chat_Viewer { ID = "viewer" }));
        Assert.Contains("<p>Transcripción guardada</p>", html);
    }
}

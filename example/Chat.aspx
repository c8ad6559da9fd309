<%@ Page Language="C#" Inherits="AgentDesktopPage" IdTransaccion="3001" IdContacto="30" %>
<script runat="server">
    // The chat-server calls of the live panel, as a page calls them; each shows its result.
    protected void GetConversation_Click(object sender, EventArgs e)
    {
        CallResult.Text = "GetConversation: " + HttpUtility.HtmlEncode(LiveChat.GetConversation());
    }

    protected void SaveConversation_Click(object sender, EventArgs e)
    {
        CallResult.Text = "SaveConversation: " + LiveChat.SaveConversation();
    }

    protected void Disconnect_Click(object sender, EventArgs e)
    {
        CallResult.Text = "Disconnect: " + LiveChat.Disconnect();
    }

    protected void SendMessage_Click(object sender, EventArgs e)
    {
        CallResult.Text = "SendMessage: " + LiveChat.SendMessage(MessageText.Text);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Chat</title></head>
<body>
  <form id="form1" runat="server">
    <h1>Chat</h1>
    <p><a href="Default.aspx">Back</a></p>

    <h2>Live chat panel (the transaction's contact: chat 30)</h2>
    <evo:Chat ID="LiveChat" runat="server" ChatDisconnected="False" ShowProperties="True"
      Templates-ResourcesUrl="~/Resources/ChatTemplates" />

    <h2>Chat-server calls</h2>
    <asp:TextBox ID="MessageText" runat="server" Text="Un momento, por favor." />
    <asp:Button ID="SendMessageButton" runat="server" Text="SendMessage" OnClick="SendMessage_Click" />
    <asp:Button ID="GetConversationButton" runat="server" Text="GetConversation" OnClick="GetConversation_Click" />
    <asp:Button ID="SaveConversationButton" runat="server" Text="SaveConversation" OnClick="SaveConversation_Click" />
    <asp:Button ID="DisconnectButton" runat="server" Text="Disconnect" OnClick="Disconnect_Click" />
    <p><asp:Label ID="CallResult" runat="server" /></p>

    <h2>Transcript of a dialog (document 31)</h2>
    <evo:Chat_Viewer ID="DialogViewer" runat="server" IdDocument="31" Channel="7" ShowProperties="True" />

    <h2>Transcript of a web chat (document 32)</h2>
    <evo:Chat_Viewer ID="WebChatViewer" runat="server" IdDocument="32" Channel="8" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="AgentDesktopPage" IdTransaccion="4001" IdContacto="40" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Twitter</title></head>
<body>
  <h1>Twitter</h1>
  <p>The page opens on transaction 4001, whose contact is tweet 40 (App_Data/contacts/40.txt, documents/40.*): the viewer
    shows it, and reply, direct message, retweet and favourite act on it.</p>
  <form id="form1" runat="server">
    <evo:Twitter ID="TwitterViewer" runat="server" Width="100%" BodyPanelStyle-Height="220px" Viewer-IdDocument="40"
      Editor-TwitterTokens-ConsumerKey="consumer-key" Editor-TwitterTokens-ConsumerSecret="consumer-secret"
      Editor-TwitterTokens-AccessToken="soporte_evo-access-token" Editor-TwitterTokens-AccessTokenSecret="access-secret" />
    <p>Tweet of the transaction: @<%= TwitterViewer.Viewer.Tweet.SenderScreenName %> (<%= TwitterViewer.Viewer.Tweet.SenderName %>,
      <%= TwitterViewer.Viewer.Tweet.CreatedDate %>): <%= TwitterViewer.Viewer.Tweet.Text %></p>
  </form>
</body>
</html>

<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Twitter</title></head>
<body>
  <h1>Twitter</h1>
  <p>The viewer shows tweet document 40 (App_Data/documents/40.*). Reply, direct message, retweet and favourite act on
    the transaction's own contact: point <code>IdContacto</code> in App_Data/transaction.txt at contact 40 to use them.</p>
  <form id="form1" runat="server">
    <evo:Twitter ID="TwitterViewer" runat="server" Width="100%" BodyPanelStyle-Height="220px" Viewer-IdDocument="40"
      Editor-TwitterTokens-ConsumerKey="consumer-key" Editor-TwitterTokens-ConsumerSecret="consumer-secret"
      Editor-TwitterTokens-AccessToken="soporte_evo-access-token" Editor-TwitterTokens-AccessTokenSecret="access-secret" />
    <p>Tweet of the transaction: @<%= TwitterViewer.Viewer.Tweet.SenderScreenName %> (<%= TwitterViewer.Viewer.Tweet.SenderName %>,
      <%= TwitterViewer.Viewer.Tweet.CreatedDate %>): <%= TwitterViewer.Viewer.Tweet.Text %></p>
  </form>
</body>
</html>

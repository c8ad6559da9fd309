<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>JalveTix.VisualEvolutionLibrary</title></head>
<body>
  <h1>JalveTix.VisualEvolutionLibrary</h1>
  <p>Library loaded: <%= typeof(JalveTix.VisualEvolutionLibrary.I18n.Localizer).Assembly.GetName().Name %></p>
  <ul>
    <li><a href="Documents.aspx">Documents: summary, open, treated, and the download handler</a></li>
    <li><a href="Navigation.aspx">Navigation and call disposition</a></li>
    <li><a href="Chat.aspx">Chat: live panel, chat-server calls, transcript viewer</a></li>
    <li><a href="Twitter.aspx">Twitter: show a tweet, reply, direct message, retweet, favourite</a></li>
    <li><a href="Email.aspx">Email: viewer and editor</a></li>
    <li><a href="CustomerData.aspx">Customer data</a></li>
  </ul>
</body>
</html>

<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>JalveTix.VisualEvolutionLibrary</title></head>
<body>
  <h1>JalveTix.VisualEvolutionLibrary</h1>
  <p>Library loaded: <%= typeof(JalveTix.VisualEvolutionLibrary.I18n.Localizer).Assembly.GetName().Name %></p>
  <ul>
    <li><a href="CustomerData.aspx">Customer data</a></li>
  </ul>
</body>
</html>

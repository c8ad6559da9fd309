<%@ Page Language="C#" Inherits="AgentDesktopPage" %>
<script runat="server">
  // Each handler leaves a note in the session; the page shows it with the transaction as the store holds it.
  void Handler(object sender, EventArgs e) { Session["handled"] = ((Control)sender).ID; }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Navigation and call disposition</title></head>
<body>
  <h1>Navigation and call disposition</h1>
  <form id="form1" runat="server">
    <h2>Go to another page</h2>
    <evo:GoTo_Button ID="GoTo" runat="server" Destination="Navigation.aspx?from=GoTo" OnBeforeClick="Handler" />
    <evo:IrA_Button ID="IrA" runat="server" Destino="Navigation.aspx?from=IrA" OnPreClick="Handler" />
    <evo:IrA_Button ID="IrANoDestination" runat="server" Text="Ir a (sin destino)" OnPreClick="Handler" />
    <h2>Close the transaction with a fixed outcome</h2>
    <evo:CallDisposition_Button ID="CallDisposition" runat="server" callDispositionCode="2" Text="No interesado (2)" OnBeforeClick="Handler" />
    <evo:Final_Button ID="Final" runat="server" idFinal="3" Text="Volver a llamar (3)" OnPreClick="Handler" />
    <h2>Choose the outcome from the campaign's list</h2>
    <evo:CallDisposition_RadioButtonList ID="CallDispositionList" runat="server" CallDispositionCodes="1,2,3" ValidationGroup="CallDispositionList" OnBeforeClick="Handler" />
    <evo:Final_RadioButtonList ID="FinalList" runat="server" Finales="2,4" ValidationGroup="FinalList" OnPreClick="Handler" />
    <evo:CallDisposition_RadioButtonList ID="EmptyList" runat="server" CallDispositionCodes="99" ValidationGroup="EmptyList" />
    <h2>Last handler run, and transaction.txt</h2>
    <p>Handler: <%= Session["handled"] %>; redirected from: <%= Request.QueryString["from"] %></p>
    <pre><%= Server.HtmlEncode(System.IO.File.ReadAllText(Server.MapPath("~/App_Data/transaction.txt"))) %></pre>
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="AgentDesktopPage" IdTransaccion="2001" IdContacto="20" ValidateRequest="false" %>
<script runat="server">
    // ?id=21 shows the .eml sample; the stored mail 20 otherwise. The desktop opens the page on the
    // transaction of the mail shown: its contact (App_Data/contacts) has the mail's number.
    protected override void OnPreInit(EventArgs e)
    {
        long id;
        if (long.TryParse(Request.QueryString["id"], out id)) IdContacto = id;
        base.OnPreInit(e);
    }

    protected void Page_Init(object sender, EventArgs e)
    {
        long id;
        if (!IsPostBack && long.TryParse(Request.QueryString["id"], out id)) Email1.Viewer.IdDocument = id;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Email</title></head>
<body>
  <p><a href="Email.aspx?id=20">Correo 20 (text/rfc822)</a> · <a href="Email.aspx?id=21">Correo 21 (.eml)</a></p>
  <%-- The host's toolbar: the control renders its own buttons hidden, and the host presses them. --%>
  <p><button type="button" onclick="press('btnOpenButton')">Abrir documento</button> <button type="button" onclick="press('ReplyButton')">Responder</button>
    <button type="button" onclick="press('ReplyAllButton')">Responder a todos</button> <button type="button" onclick="press('ForwardButton')">Reenviar</button></p>
  <script>function press(id) { var b = document.getElementById('<%= Email1.ClientID %>_' + id); if (b) b.click(); }</script>
  <form id="form1" runat="server" enctype="multipart/form-data">
    <evo:Email ID="Email1" runat="server" Width="100%" BodyPanelStyle_Height="300px"
      Viewer-IdDocument="20" Viewer-DocumentHeadersVisible="True" Viewer-DocumentPropertiesVisible="True"
      HeadersPanelsLabelStyle-Font-Bold="True" HeadersPanelsLabelStyle-Width="10%" HeadersPanelsValueStyle-Width="88%"
      Editor-Headers-From-Text="atencion@example.com" Editor-Headers-Bcc-Visible="False"
      Editor-SmtpServer-Host="127.0.0.1" Editor-SmtpServer-Port="2525"
      Editor-Attachments-ServerAttachments-Extensions="*" Editor-Attachments-ServerAttachments-ResourcesUrl="~/Resources/attachments/"
      Editor-Templates-ResourcesUrl="~/Resources/templates" Editor-Templates-Extensions="htm*,txt"
      Editor-SignatureFile="~/Resources/firma.htm" />
  </form>
</body>
</html>

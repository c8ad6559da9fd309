<%@ Page Language="C#" Inherits="AgentDesktopPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Documentos</title></head>
<body>
  <form id="form1" runat="server">
    <h2>Documento de la transacción (Document_Summary)</h2>
    <evo:Document_Summary ID="SummaryTransaction" runat="server" OpenButtonText="Abrir documento" />
    <h2>Documento 10, PDF (Documento_Summary)</h2>
    <evo:Documento_Summary ID="ResumenPdf" runat="server" IdDocument="10" />
    <h2>Documento 11, .eml (Document_Summary)</h2>
    <evo:Document_Summary ID="SummaryEml" runat="server" IdDocument="11" OpenButtonText="Abrir documento" />
    <h2>Abrir</h2>
    <evo:Document_OpenButton ID="OpenPdf" runat="server" IdDocument="10" Text="Abrir el PDF (10)" />
    <evo:Documento_OpenButton ID="AbrirCorreo" runat="server" IdDocument="12" Text="Abrir el correo (12)" />
    <evo:Document_OpenButton ID="OpenMissing" runat="server" IdDocument="19" Text="Abrir el documento 19 (no existe)" />
    <h2>Tratado (contacto de la transacción)</h2>
    <evo:Document_TreatedButton ID="Treated" runat="server" />
    <evo:Documento_TreatedButton ID="Tratado" runat="server" />
    <h2>DownloadHandler</h2>
    <ul>
      <li><a href="DownloadHandler.ashx?IdDocument=11&amp;resource=html">Cuerpo HTML del .eml (11)</a>,
        <a href="DownloadHandler.ashx?IdDocument=11&amp;resource=attachment&amp;FileName=parte.txt">adjunto parte.txt</a></li>
      <li><a href="DownloadHandler.ashx?IdDocument=12&amp;resource=html">Cuerpo HTML del correo text/rfc822 (12)</a>,
        <a href="DownloadHandler.ashx?IdDocument=12&amp;resource=attachment&amp;Position=1">adjunto en la posición 1</a></li>
    </ul>
  </form>
</body>
</html>

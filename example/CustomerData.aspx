<%@ Page Language="C#" Inherits="AgentDesktopPage" %>
<script runat="server">
  // One twin at a time (?twin=en: the English controls), so that no two controls save the same field.
  protected override void OnInit(EventArgs e)
  {
    base.OnInit(e);
    Control other = Request.QueryString["twin"] == "en" ? (Control)Spanish : English;
    other.Parent.Controls.Remove(other);
  }
  void Handler(object sender, EventArgs e) { Session["handled"] = ((Control)sender).ID; }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Customer data</title></head>
<body>
  <h1>Customer data</h1>
  <p><a href="CustomerData.aspx">Spanish controls (DatosCliente_*)</a> · <a href="CustomerData.aspx?twin=en">English controls (CustomerData_*)</a></p>
  <form id="form1" runat="server">
    <%-- Mono writes the scripts that the fields register through ScriptManager (their browser validators) only on a page that holds one --%>
    <asp:ScriptManager ID="scripts" runat="server" />
    <asp:PlaceHolder ID="Spanish" runat="server">
      <h2>Read-only values</h2>
      <evo:DatosCliente_Label ID="lblNombre" runat="server" AtributoCliente="Nombre" />
      <evo:DatosCliente_Label ID="lblPoliza" runat="server" Clave="Poliza" EtiquetaAuto="false" TextoEtiqueta="Póliza" />
      <h2>Text box</h2>
      <evo:DatosCliente_TextBox ID="txtNombre" runat="server" AtributoCliente="Nombre" />
      <asp:RequiredFieldValidator runat="server" ControlToValidate="txtNombre" Text="El nombre es obligatorio" />
      <evo:DatosCliente_TextBox ID="txtPoliza" runat="server" Clave="Poliza" LongitudTextBox="12" />
      <evo:DatosCliente_TextBox ID="txtNotas" runat="server" Clave="Notas" TipoTextBox="MultiLine" />
      <h2>Drop-down list</h2>
      <evo:DatosCliente_DropDownList ID="ddlHorario" runat="server" Clave="Horario">
        <asp:ListItem Value="Mañanas" /><asp:ListItem Value="Tardes" /><asp:ListItem Value="Noches" />
      </evo:DatosCliente_DropDownList>
      <h2>Time zone</h2>
      <evo:DatosCliente_TZDropDownList ID="tzZona" runat="server" AtributoCliente="ZONA_TIEMPO" CatalogoTimeZones="CATALOGO_TIMEZONE_ESTANDAR" />
      <h2>Dates</h2>
      <evo:DatosCliente_DatePicker ID="dtpNacimiento" runat="server" AtributoCliente="FECHA_NACIMIENTO" />
      <evo:DatosCliente_SelectorFecha ID="sfAlta" runat="server" AtributoCliente="FECHA_DE_ALTA" FormatoFecha="%d/%m/%Y" />
      <h2>Label group</h2>
      <evo:DatosCliente_LabelGroup ID="grpCliente" runat="server" RepeatColumns="2" RepeatLayout="Table">
        <evo:DatosCliente_LabelGroupElement AtributoCliente="Nombre" />
        <evo:DatosCliente_LabelGroupElement AtributoCliente="ZONA_TIEMPO" />
        <evo:DatosCliente_LabelGroupElement AtributoCliente="FECHA_NACIMIENTO" />
      </evo:DatosCliente_LabelGroup>
      <h2>Save</h2>
      <evo:GuardarDatosCliente_Button ID="btnGuardar" runat="server" Text="Guardar datos" Destino="CustomerData.aspx?saved=es" OnPreClick="Handler" />
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="English" runat="server">
      <h2>Read-only values</h2>
      <evo:CustomerData_Label ID="lblName" runat="server" CustomerColumn="Name" />
      <evo:CustomerData_Label ID="lblPolicy" runat="server" Key="Poliza" AutoLabel="false" TextLabel="Policy" />
      <h2>Text box</h2>
      <evo:CustomerData_TextBox ID="txtName" runat="server" CustomerColumn="Name" />
      <asp:RequiredFieldValidator runat="server" ControlToValidate="txtName" Text="The name is required" />
      <evo:CustomerData_TextBox ID="txtPolicy" runat="server" Key="Poliza" MaxLength="12" />
      <evo:CustomerData_TextBox ID="txtNotes" runat="server" Key="Notas" TextBoxType="MultiLine" />
      <h2>Drop-down list</h2>
      <evo:CustomerData_DropDownList ID="ddlSchedule" runat="server" Key="Horario">
        <asp:ListItem Value="Mañanas" /><asp:ListItem Value="Tardes" /><asp:ListItem Value="Noches" />
      </evo:CustomerData_DropDownList>
      <h2>Time zone</h2>
      <evo:CustomerData_TZDropDownList ID="tzZone" runat="server" CustomerColumn="TimeZone" TimeZonesList="ZONE LIST" />
      <h2>Dates</h2>
      <evo:CustomerData_DatePicker ID="dtpBirth" runat="server" CustomerColumn="BirthDate" />
      <evo:CustomerData_DatePicker ID="dtpSince" runat="server" CustomerColumn="ExpDate" />
      <h2>Label group</h2>
      <evo:CustomerData_LabelGroup ID="grpCustomer" runat="server" RepeatColumns="2" RepeatLayout="Table">
        <evo:CustomerData_LabelGroupElement CustomerColumn="Nombre" />
        <evo:CustomerData_LabelGroupElement CustomerColumn="ZONA_TIEMPO" />
        <evo:CustomerData_LabelGroupElement CustomerColumn="FECHA_NACIMIENTO" />
      </evo:CustomerData_LabelGroup>
      <h2>Save</h2>
      <evo:SaveCustomerData_Button ID="btnSave" runat="server" Text="Save data" Destination="CustomerData.aspx?twin=en&saved=en" OnBeforeClick="Handler" />
    </asp:PlaceHolder>
  </form>
  <h2>Last handler run, and the customer as the store holds it</h2>
  <p>Handler: <%= Session["handled"] %>; saved: <%= Request.QueryString["saved"] %></p>
  <pre><%= Server.HtmlEncode(System.IO.File.ReadAllText(Server.MapPath("~/App_Data/customer.txt"))) %></pre>
  <pre><%= Server.HtmlEncode(System.IO.File.ReadAllText(Server.MapPath("~/App_Data/customer-data.txt"))) %></pre>
</body>
</html>

<%@ Page Language="C#" %>
<%-- The host site's page that the email viewer points its body at: the body of the mail in document idd. --%>
<meta charset="utf-8" />
<% var mail = new JalveTix.VisualEvolutionLibrary.DocumentViewerEmail { IdDocument = long.Parse(Request.QueryString["idd"]) }; %>
<%= mail.IsTextHtml ? mail.Text : ZALTEVAN.Comun.StringExtensionMethods.ToHtml(mail.Text) %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Appointment_Select_Shop" %>
<!DOCTYPE html>
<html>
<head><title>选择门店</title></head>
<body>
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="shop"><a href="appointment.aspx?shopcode=<%# Eval("Shop_Code") %>&amp;itemcode=<%# Server.UrlEncode(Request.QueryString["itemcode"]) %>"><%# Eval("Shop_Name") %></a> <%# Eval("Shop_Address") %></div></ItemTemplate>
</asp:Repeater>
</body>
</html>

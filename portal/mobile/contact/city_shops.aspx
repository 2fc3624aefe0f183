<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates.Default.Mobile.contact.city_shops" %>
<!DOCTYPE html>
<html>
<head><title>门店</title></head>
<body>
<form id="Form1" runat="server">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="shop"><a href="shop_view.aspx?shopcode=<%# Eval("Shop_Code") %>"><%# Eval("Shop_Name") %></a> <%# Eval("District_Name") %><%# Eval("Shop_Address") %></div></ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Shops" %>
<!DOCTYPE html>
<html>
<head><title>连锁机构</title></head>
<body>
<div>共<%= shopCount %>家，<%= Server.HtmlEncode(firstShopProvince) %> <%= Server.HtmlEncode(firstShopAddress) %></div>
<form method="get" action="shops.aspx"><input type="hidden" name="act" value="loadShops" />省份：<input type="text" name="province" /><input type="submit" value="查询" /></form>
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="shop"><a href="shop_view.aspx?shopcode=<%# Eval("Shop_Code") %>"><%# Eval("Shop_Name") %></a> <%# Eval("Province_Name") %><%# Eval("City_Name") %><%# Eval("District_Name") %><%# Eval("Shop_Address") %></div></ItemTemplate>
</asp:Repeater>
</body>
</html>

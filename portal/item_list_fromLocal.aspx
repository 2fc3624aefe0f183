<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Item_List_FromLocal" %>
<%@ Register TagPrefix="lib" TagName="ItemCategory_FromLocal_TopX_List" Src="~/portal/mobile/usercontrols/library/itemcategory_fromlocal_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Item_FromLocal_TopX_List" Src="~/portal/mobile/usercontrols/library/item_fromLocal_topx_list.ascx" %>
<!DOCTYPE html>
<html>
<head><title>商品列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfDeviceType" runat="server" Value="1" />
<div>位置：<asp:Literal ID="literalLocation" runat="server" /></div>
<lib:ItemCategory_FromLocal_TopX_List ID="ucCategories" runat="server" />
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="item"><a href="item_view_fromLocal.aspx?itemID=<%# Eval("Product_ID") %>"><%# Eval("Product_Name") %></a> <%# Eval("Price", "{0:F2}") %></div></ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
<div class="pager"><%= PageInfo %></div>
<lib:Item_FromLocal_TopX_List ID="ucTopItems" runat="server" DetailPage="item_view_fromLocal.aspx" />
</form>
</body>
</html>

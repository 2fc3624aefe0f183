<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Item_List_FromShop" %>
<%@ Register TagPrefix="lib" TagName="ItemCategory_FromShop_TopX_List" Src="~/portal/mobile/usercontrols/library/itemcategory_fromshop_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Item_FromShop_TopX_List" Src="~/portal/mobile/usercontrols/library/item_fromShop_topx_list.ascx" %>
<!DOCTYPE html>
<html>
<head><title>项目列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfDeviceType" runat="server" Value="1" />
<div>分类：<%= categoryInfo == null ? "" : Server.HtmlEncode(categoryInfo.Category_Name) %></div>
<lib:ItemCategory_FromShop_TopX_List ID="ucCategories" runat="server" />
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="item"><a href="item_view_fromShop.aspx?itemID=<%# Eval("RID") %>"><%# Eval("Item_Name") %></a> <%# Eval("Price", "{0:F2}") %></div></ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
<div class="pager"><%= PageInfo %></div>
<lib:Item_FromShop_TopX_List ID="ucTopItems" runat="server" DetailPage="item_view_fromShop.aspx" />
</form>
</body>
</html>

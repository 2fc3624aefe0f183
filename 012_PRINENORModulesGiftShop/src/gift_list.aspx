<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.gift_list" %>
<%@ Register TagPrefix="uc" TagName="giftcategory_topx_list" Src="usercontrols/giftcategory_topx_list.ascx" %>
<%@ Register TagPrefix="uc" TagName="current_memberinfo" Src="usercontrols/current_memberinfo.ascx" %>
<!DOCTYPE html>
<html>
<head><title>礼品列表</title></head>
<body>
<form id="form1" runat="server">
<uc:current_memberinfo ID="current_memberinfo1" runat="server" />
<a href="shoppingcart.aspx">礼物车</a> <a href="notice.aspx">公告</a>
<uc:giftcategory_topx_list ID="giftcategory_topx_list1" runat="server" />
积分：<asp:TextBox ID="txtMinPrice" runat="server" /> - <asp:TextBox ID="txtMaxPrice" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
<asp:Repeater ID="rpMain" runat="server">
<HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><%# ShowItemImage(Eval("Item_Image").ToString()) %></td><td><a href="gift_view.aspx?shopgiftid=<%# Eval("ShopGiftID") %>"><%# Eval("Item_Name") %></a></td><td><%# Eval("Cost_Points", "{0:0}") %> 积分</td><td>库存 <%# Eval("Stock_Count", "{0:0}") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
<div><%= PageInfo %></div>
</form>
</body>
</html>

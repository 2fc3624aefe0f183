<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.usercontrols.giftcategory_topx_list" %>
<asp:Repeater ID="rpMain" runat="server">
<HeaderTemplate><ul></HeaderTemplate>
<ItemTemplate><li><a href="<%# DetailPage %>?categoryCode=<%# Eval("Category_Code") %>" target="<%# Target %>"><%# PRINENOR.Utils.StringHelper.CutString(Eval("Category_Name").ToString(), MaxLength) %></a></li></ItemTemplate>
<FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />

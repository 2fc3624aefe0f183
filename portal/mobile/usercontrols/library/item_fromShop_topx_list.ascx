<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Item_FromShop_TopX_List" %>
<ul class="items">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><a href="<%# DetailPage %>?itemID=<%# Eval("RID") %>" target="<%# Target %>"><%# Server.HtmlEncode(PRINENOR.Utils.StringHelper.CutString(Eval("Item_Name").ToString(), MaxLength)) %></a> <%# Eval("Price", "{0:F2}") %></li></ItemTemplate>
</asp:Repeater>
</ul>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Site_Nav_Items" %>
<ul class="nav">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><a href="<%# Eval("Item_Link") %>" target="<%# Eval("Open_Type").ToString() == "2" ? "_blank" : "_self" %>"><%# Server.HtmlEncode(Eval("Item_Name").ToString()) %></a></li></ItemTemplate>
</asp:Repeater>
</ul>

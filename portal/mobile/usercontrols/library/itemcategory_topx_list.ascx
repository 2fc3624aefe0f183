<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.ItemCategory_TopX_List" %>
<ul class="itemcategories">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><a href="<%# DetailPage %>?categoryID=<%# Server.UrlEncode(Eval("Category_Code").ToString()) %>" target="<%# Target %>"><%# Server.HtmlEncode(PRINENOR.Utils.StringHelper.CutString(Eval("Category_Name").ToString(), MaxLength)) %></a></li></ItemTemplate>
</asp:Repeater>
</ul>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Article_TopX_List" %>
<ul class="articles">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><%# PRINENOR.Modules.Portal.Core.Helpers.ArticleHelper.ArticleTitle_Format(Eval("Article_ID").ToString(), Eval("Title").ToString(), MaxLength, Eval("Is_Highlight").ToString(), DetailPage, Eval("Title_LinkURL").ToString(), Target) %></li></ItemTemplate>
</asp:Repeater>
</ul>

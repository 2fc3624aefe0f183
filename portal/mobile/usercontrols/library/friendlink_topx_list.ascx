<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Friendlink_TopX_List" %>
<ul class="friendlinks">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><a href="<%# Eval("LinkItem_Url") %>" target="_blank"><%# Server.HtmlEncode(PRINENOR.Utils.StringHelper.CutString(Eval("LinkItem_Name").ToString(), MaxLength)) %></a></li></ItemTemplate>
</asp:Repeater>
</ul>

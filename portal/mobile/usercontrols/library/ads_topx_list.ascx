<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Ads_TopX_List" %>
<div class="ads" data-count="<%= adCount %>">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><a href="<%# PortalRoot %>/ad_click.aspx?adID=<%# Eval("Ad_ID") %>" target="_blank"><%# Server.HtmlEncode(Eval("Ad_Name").ToString()) %></a></ItemTemplate>
</asp:Repeater>
</div>

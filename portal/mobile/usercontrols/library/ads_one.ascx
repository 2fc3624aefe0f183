<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Ads_One" %>
<div class="ad">
<% if (adInfo != null) { %><a href="<%= PortalRoot %>/ad_click.aspx?adID=<%= adInfo.Ad_ID %>" target="_blank"><%= Server.HtmlEncode(adInfo.Ad_Name) %></a> <%= adInfo.Ad_Text %>
<% } else if (zoneInfo != null && !string.IsNullOrEmpty(zoneInfo.DefaultAd)) { %><a href="<%= zoneInfo.DefaultAdLink %>"><img src="<%= zoneInfo.DefaultAd %>" alt="" /></a><% } %>
</div>

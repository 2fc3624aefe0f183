<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Article_Info" %>
<% if (ArticleInfo != null && ArticleInfo.Article_ID != 0) { %><div class="articleinfo"><span class="title"><%= Server.HtmlEncode(ArticleInfo.Title) %></span> <%= Server.HtmlEncode(ArticleInfo.Summary) %></div><% } %>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.ArticleCategory_Info" %>
<% if (CategoryInfo != null && CategoryInfo.Category_ID != 0) { %><h2 class="categoryinfo"><%= Server.HtmlEncode(CategoryInfo.Category_Name) %></h2><% } %>

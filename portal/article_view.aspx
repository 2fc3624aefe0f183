<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Article_View" %>
<%@ Register TagPrefix="lib" TagName="Article_Info" Src="~/portal/mobile/usercontrols/library/article_info.ascx" %>
<!DOCTYPE html>
<html>
<head><title>文章</title></head>
<body>
<lib:Article_Info ID="ucArticle" runat="server" />
<% if (articleInfo != null && articleInfo.Article_ID != 0) { %>
<h1><%= Server.HtmlEncode(articleInfo.Title) %></h1>
<div>作者：<%= Server.HtmlEncode(articleInfo.Article_Author) %> 来源：<%= Server.HtmlEncode(articleInfo.Article_From) %> 点击：<span id="hits"><%= articleInfo.Hits %></span></div>
<div class="content"><%= articleInfo.Content %></div>
<% if (!string.IsNullOrEmpty(articleInfo.Attachment)) { %><a href="article_attachment_download.aspx?articleID=<%= articleInfo.Article_ID %>">下载附件</a>（<%= articleInfo.Attachment_Download_Cnt %>）<% } %>
<% } else { %>该文章不存在或已经删除！<% } %>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Article_List" %>
<%@ Register TagPrefix="lib" TagName="ArticleCategory_Info" Src="~/portal/mobile/usercontrols/library/articlecategory_info.ascx" %>
<!DOCTYPE html>
<html>
<head><title>文章列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfDeviceType" runat="server" Value="1" />
<lib:ArticleCategory_Info ID="ucCategory" runat="server" />
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="article"><a href="article_view.aspx?articleID=<%# Eval("Article_ID") %>"><%# Eval("Title") %></a> <%# Eval("Create_Date", "{0:yyyy-MM-dd}") %></div></ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
<div class="pager"><%= PageInfo %></div>
</form>
</body>
</html>

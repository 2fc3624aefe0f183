<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Teacher_List" %>
<!DOCTYPE html>
<html>
<head><title>教师列表</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfDeviceType" runat="server" Value="1" />
<div>分类：<%= categoryInfo == null ? "" : Server.HtmlEncode(categoryInfo.Category_Name) %></div>
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><div class="teacher"><a href="teacher_view.aspx?teacherID=<%# Eval("RID") %>"><%# Eval("Teacher_Name") %></a></div></ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblHidden" runat="server" />
<div class="pager"><%= PageInfo %></div>
</form>
</body>
</html>

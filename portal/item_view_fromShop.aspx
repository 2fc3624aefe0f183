<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Item_View_FromShop" %>
<!DOCTYPE html>
<html>
<head><title>项目</title></head>
<body>
<h1><%= Server.HtmlEncode(itemInfo.Item_Name) %></h1>
<div>编码：<%= Server.HtmlEncode(itemInfo.Item_Code) %> 价格：<%= itemInfo.Price.ToString("F2") %> 单位：<%= Server.HtmlEncode(itemInfo.Unit) %></div>
<% if (itemInfo.Is_Support_Appointment == "1") { %><a href="appointment_select_city.aspx?itemcode=<%= Server.UrlEncode(itemInfo.Item_Code) %>">预约</a><% } %>
</body>
</html>

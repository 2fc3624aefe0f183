<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Teacher_View" %>
<!DOCTYPE html>
<html>
<head><title>教师</title></head>
<body>
<h1><%= Server.HtmlEncode(teacherInfo.Teacher_Name) %></h1>
<div>擅长：<%= Server.HtmlEncode(teacherInfo.BeGoodAt) %></div>
<div class="content"><%= teacherInfo.Teacher_Intro %></div>
</body>
</html>

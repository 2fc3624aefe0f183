<%@ Page Language="C#" AutoEventWireup="true" Inherits="FSManager.Components.Web.Default" %>
<%-- Stand-in for the web file manager's start page (code: stubs/FSManager/Web.cs) --%>
<html>
<head><title>文件管理器</title></head>
<body>
<table>
<tr><td>应用</td><td id="appKey"><%= HttpUtility.HtmlEncode(Info.AppKey) %></td></tr>
<tr><td>根目录</td><td id="webPath"><%= HttpUtility.HtmlEncode(Info.WebPath) %></td></tr>
<tr><td>空间上限（字节）</td><td id="maxSpace"><%= Info.MaxSpace.ToString("0") %></td></tr>
<tr><td>已用空间（字节）</td><td id="used"><%= Info.Used.ToString("0") %></td></tr>
<tr><td>文件夹数</td><td id="folders"><%= Info.FolderCount %></td></tr>
<tr><td>文件数</td><td id="files"><%= Info.FileCount %></td></tr>
</table>
</body>
</html>

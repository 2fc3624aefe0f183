<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.SubPrivilege" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>设置页面及按钮权限</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="" />
<a href="PrivilegeEditList.aspx?ModuleID=<%= moduleID %>" target="_top">[返回权限列表]</a>
</form>
</body>
</html>

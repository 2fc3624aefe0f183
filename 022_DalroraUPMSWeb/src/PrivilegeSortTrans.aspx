<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.PrivilegeSortTrans" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>权限排序</title><upms:Stylesheet ID="stylesheet1" runat="server" CssFile="main.css" /></head>
<body></body>
</html>

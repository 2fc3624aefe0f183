<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance.login" %>
<!DOCTYPE html>
<html>
<head><title>系统维护登录</title></head>
<body>
<form id="Form1" runat="server">
维护密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnCheckPwd" runat="server" Text="登录" OnClick="btnCheckPwd_Click" />
<asp:Label ID="lblNote" runat="server" />
</form>
</body>
</html>

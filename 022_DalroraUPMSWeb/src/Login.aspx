<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.Login" %>
<!DOCTYPE html>
<html>
<head><title>登录</title></head>
<body>
<form id="form1" runat="server">
<table>
    <tr><td>用户名：</td><td><asp:TextBox ID="txtUserID" runat="server" /></td></tr>
    <tr><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 登录 " OnClick="btnSubmit_Click" />
<asp:Label ID="lblResult" runat="server" />
</form>
</body>
</html>

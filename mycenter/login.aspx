<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.MyCenter.WebBase.Login" %>
<!DOCTYPE html>
<html>
<head><title>会员登录</title></head>
<body>
<form id="form1" runat="server">
<table>
    <tr><td>会员编号：</td><td><asp:TextBox ID="txtMemberID" runat="server" /></td></tr>
    <tr><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 登录 " OnClick="btnSubmit_Click" />
<asp:Label ID="lblResult" runat="server" />
</form>
</body>
</html>

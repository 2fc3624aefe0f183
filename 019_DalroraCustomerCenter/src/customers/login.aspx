<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.CustomerCenter.customers.login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>客户中心登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>客户中心登录</h1>
        <p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
            <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
        <p><asp:Label ID="lblNote" runat="server" /></p>
    </form>
</body>
</html>

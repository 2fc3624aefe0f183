<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.CustomerCenter.support.hyt.tech_support" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>技术支持</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>技术支持</h1>
        <p>技术支持服务请联系客户中心。</p>
    </form>
</body>
</html>

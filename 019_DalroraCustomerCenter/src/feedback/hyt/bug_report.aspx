<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.CustomerCenter.feedback.hyt.bug_report" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>问题反馈</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>问题反馈</h1>
        <p>使用中遇到问题，请联系技术支持。</p>
    </form>
</body>
</html>

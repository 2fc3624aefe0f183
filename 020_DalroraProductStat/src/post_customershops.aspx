<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.ProductStat.post_customershops" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>post_customershops</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

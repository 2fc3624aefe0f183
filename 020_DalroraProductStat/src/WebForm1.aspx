<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.ProductStat.WebForm1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>WebForm1</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>

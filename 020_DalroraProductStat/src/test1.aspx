<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.ProductStat.test1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>test1</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="TextBox1" runat="server" />
    </form>
</body>
</html>

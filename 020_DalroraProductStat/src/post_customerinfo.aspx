<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.ProductStat.post_customerinfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>post_customerinfo</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="TextBox1" runat="server" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.notice" %>
<!DOCTYPE html>
<html>
<head><title>礼品商城公告</title></head>
<body>
<form id="form1" runat="server">
<div><%= content %></div>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.settle_suc" %>
<!DOCTYPE html>
<html>
<head><title>兑换成功</title></head>
<body>
<p>兑换成功！订单号：<%= Server.HtmlEncode(Request.QueryString["orderID"]) %></p>
<a href="gift_list.aspx">继续兑换</a>
</body>
</html>

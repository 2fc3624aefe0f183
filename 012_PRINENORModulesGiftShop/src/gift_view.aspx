<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.gift_view" %>
<!DOCTYPE html>
<html>
<head><title>礼品详情</title></head>
<body>
<form id="form1" runat="server">
<h1><%= giftDictInfo.Item_Name %></h1>
<p>礼品代码：<%= giftDictInfo.Item_Code %> 单位：<%= giftDictInfo.Unit %></p>
<p>所需积分：<%= giftInfo.Cost_Points.ToString("0") %> 库存：<%= giftInfo.Stock_Count.ToString("0") %></p>
数量：<input id="quantity" value="1" /> <input type="button" value="加入礼物车" onclick="addToCart()" /> <span id="result"></span>
<a href="shoppingcart.aspx">礼物车</a> <a href="gift_list.aspx">礼品列表</a>
</form>
<script>
function addToCart() {
    var x = new XMLHttpRequest();
    x.open('POST', 'gift_addtocart.aspx');
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { document.getElementById('result').innerHTML = x.responseText; };
    x.send('productID=<%= giftInfo.RID %>&quantity=' + encodeURIComponent(document.getElementById('quantity').value));
}
</script>
</body>
</html>

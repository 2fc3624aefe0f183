<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.shoppingcart" %>
<!DOCTYPE html>
<html>
<head><title>礼物车</title></head>
<body>
<table>
<tr><th>礼品</th><th>积分</th><th>数量</th><th>小计</th><th></th></tr>
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><tr><td><%# Eval("Item_Name") %></td><td><%# Eval("Price", "{0:0}") %></td><td><input value="<%# Eval("Quantity", "{0:0}") %>" onchange="cart('updateQuantity', <%# Eval("RID") %>, this.value)" /></td><td><%# Eval("Amount", "{0:0}") %></td><td><a href="javascript:cart('removeProduct', <%# Eval("RID") %>)">删除</a></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<p>共 <%= productCount %> 种礼品，合计 <%= totalProductCosts.ToString("0") %> 积分</p>
<a href="javascript:cart('clearCart')">清空礼物车</a> <a href="settle.aspx">去结算</a> <a href="gift_list.aspx">继续兑换</a>
<script>
function cart(act, id, quantity) {
    var x = new XMLHttpRequest();
    x.open('POST', 'shoppingcart.aspx?act=' + act);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { if (x.responseText == 'ok') location.reload(); else alert(x.responseText); };
    x.send('carItemID=' + (id || '') + '&quantity=' + encodeURIComponent(quantity || ''));
}
</script>
</body>
</html>

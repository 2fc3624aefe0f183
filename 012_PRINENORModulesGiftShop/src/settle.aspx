<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.settle" %>
<%@ Register TagPrefix="prinenor" Namespace="PRINENOR.Controls" Assembly="PRINENOR.Controls" %>
<!DOCTYPE html>
<html>
<head><title>结算</title></head>
<body>
<form id="form1" runat="server">
<h3>收货地址簿</h3>
<asp:Repeater ID="rpAddr" runat="server">
<ItemTemplate><label><input type="radio" name="addrID" value="<%# Eval("RID") %>" onclick="getAddrInfo(this.value)" /><%# Eval("Address_Name") %></label><br /></ItemTemplate>
</asp:Repeater>
<h3>收货人</h3>
<table>
<tr><td>收货人：</td><td><prinenor:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>手机号：</td><td><prinenor:TextBox ID="txtMobileNo" runat="server" /></td></tr>
<tr><td>固定电话：</td><td><prinenor:TextBox ID="txtPhone" runat="server" /></td></tr>
<tr><td>省份、城市、区县（代码|名称）：</td><td><input id="province1" name="province1" /> <input id="city1" name="city1" /> <input id="zone1" name="zone1" /></td></tr>
<tr><td>街道地址：</td><td><prinenor:TextBox ID="txtAddress" runat="server" /></td></tr>
<tr id="Tr1" runat="server" visible="false"><td></td><td><prinenor:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td>配送方式ID：</td><td><input id="shippingWayID" onchange="getShippingCosts(this.value)" /> 运费：<span id="shippingCosts"></span> 订单积分：<span id="orderCharges"><%= orderPrepayInfo == null ? "" : orderPrepayInfo.OrderCharges.ToString("0") %></span></td></tr>
</table>
<h3>兑换礼品</h3>
<table>
<asp:Repeater ID="rpProducts" runat="server">
<ItemTemplate><tr><td><%# Eval("Item_Name") %></td><td><%# Eval("Price", "{0:0}") %> 积分</td><td>× <%# Eval("Quantity", "{0:0}") %></td><td><%# Eval("Amount", "{0:0}") %></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<input type="button" value="提交兑换" onclick="save()" />
</form>
<script>
function send(method, url, body, done) {
    var x = new XMLHttpRequest();
    x.open(method, url);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { done(x.responseText); };
    x.send(body);
}
function field(id) { return document.getElementById(id); }
function getAddrInfo(addrID) {
    send('GET', 'settle.aspx?act=getAddrInfo&addrID=' + addrID, null, function (text) {
        var a = JSON.parse(text);
        field('txtName').value = a.Customer_Name; field('txtMobileNo').value = a.Customer_Mobile;
        field('txtPhone').value = a.Customer_Phone; field('txtAddress').value = a.Address;
        field('province1').value = a.Province_Code + '|' + a.Province_Name;
        field('city1').value = a.City_Code + '|' + a.City_Name;
        field('zone1').value = a.District_Code ? a.District_Code + '|' + a.District_Name : '';
    });
}
function getShippingCosts(wayID) {
    send('GET', 'settle.aspx?act=getShippingCosts&shippingWayID=' + encodeURIComponent(wayID), null, function (text) {
        var c = JSON.parse(text);
        field('shippingCosts').innerHTML = c.shippingCosts; field('orderCharges').innerHTML = c.orderCharges;
    });
}
function save() {
    var body = ['txtName', 'txtMobileNo', 'txtPhone', 'txtAddress', 'province1', 'city1', 'zone1'].map(function (id) {
        return id + '=' + encodeURIComponent(field(id).value);
    }).join('&');
    send('POST', 'settle.aspx?act=save', body, function (text) {
        if (text.indexOf('ok|') == 0) location = 'settle_suc.aspx?orderID=' + text.substring(3); else alert(text);
    });
}
</script>
</body>
</html>

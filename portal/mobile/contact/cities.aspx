<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates.Default.Mobile.contact.cities" %>
<!DOCTYPE html>
<html>
<head><title>城市</title></head>
<body>
<div>共<%= shopCount %>家门店</div>
<% string lastCity = null; foreach (PRINENOR.BizComponents.SystemBasic.Entities.Models.ShopInfo shop in shopList) { if (shop.City_Code == lastCity) continue; lastCity = shop.City_Code; %>
<div class="city"><a href="city_shops.aspx?cityCode=<%= Server.UrlEncode(shop.City_Code) %>"><%= Server.HtmlEncode(shop.City_Name) %></a></div>
<% } %>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Appointment_Select_City" %>
<!DOCTYPE html>
<html>
<head><title>选择城市</title></head>
<body>
<% string lastCity = null; foreach (PRINENOR.BizComponents.SystemBasic.Entities.Models.ShopInfo shop in shopList) { if (shop.City_Code == lastCity) continue; lastCity = shop.City_Code; %>
<div class="city"><a href="appointment_select_shop.aspx?cityCode=<%= Server.UrlEncode(shop.City_Code) %>&amp;itemcode=<%= Server.UrlEncode(Request.QueryString["itemcode"]) %>"><%= Server.HtmlEncode(shop.Province_Name + shop.City_Name) %></a></div>
<% } %>
</body>
</html>

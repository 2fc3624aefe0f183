<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.SwitchCity" %>
<%@ Register TagPrefix="biz" TagName="current_shopinfo" Src="~/portal/usercontrols/biz/current_shopinfo.ascx" %>
<%@ Register TagPrefix="biz" TagName="current_memberinfo" Src="~/portal/usercontrols/biz/current_memberinfo.ascx" %>
<!DOCTYPE html>
<html>
<head><title>切换城市</title></head>
<body>
<biz:current_shopinfo ID="ucShop" runat="server" />
<biz:current_memberinfo ID="ucMember" runat="server" />
<% string lastCity = null; foreach (PRINENOR.BizComponents.SystemBasic.Entities.Models.ShopInfo shop in shopList) { if (shop.City_Code == lastCity) continue; lastCity = shop.City_Code; %>
<div class="city"><a href="switchcity.aspx?act=tocity&amp;provinceCode=<%= Server.UrlEncode(shop.Province_Code) %>&amp;provinceName=<%= Server.UrlEncode(shop.Province_Name) %>&amp;cityCode=<%= Server.UrlEncode(shop.City_Code) %>&amp;cityName=<%= Server.UrlEncode(shop.City_Name) %>"><%= Server.HtmlEncode(shop.City_Name) %></a></div>
<% } %>
</body>
</html>

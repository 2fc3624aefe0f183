<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates._default.usercontrols.biz.current_shopinfo" %>
<div class="currshop">当前城市：<span class="currcity"><%= Server.HtmlEncode(CurrProvinceName) %> <%= Server.HtmlEncode(CurrCityName) %></span> 门店：<span class="currshopname"><%= Server.HtmlEncode(CurrShopInfo.Shop_Name) %></span></div>

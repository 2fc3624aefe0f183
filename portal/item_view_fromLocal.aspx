<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Item_View_FromLocal" %>
<!DOCTYPE html>
<html>
<head><title>商品</title></head>
<body>
<h1><%= Server.HtmlEncode(productInfo.Product_Name) %></h1>
<div>编码：<%= Server.HtmlEncode(productInfo.Product_Code) %> 价格：<%= productInfo.Price.ToString("F2") %> 点击：<%= productInfo.Hit_Count %></div>
<div><% foreach (PRINENOR.Modules.Portal.Core.Models.Commodity.ProductImageInfo image in productInfo.ImageList) { %><img src="<%= image.Product_Image %>" alt="" /><% } %></div>
<div class="content"><%= productInfo.Product_Desc %></div>
<% if (productCodeExistsInShop) { %><div class="inshop">该商品可在门店购买</div><% } %>
</body>
</html>

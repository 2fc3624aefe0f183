<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Shop_View" %>
<!DOCTYPE html>
<html>
<head><title>门店</title></head>
<body>
<h1><%= Server.HtmlEncode(shopInfo.Shop_Name) %></h1>
<div>地址：<%= Server.HtmlEncode(shopInfo.Province_Name + shopInfo.City_Name + shopInfo.District_Name + shopInfo.Shop_Address) %></div>
<a href="appointment_select_city.aspx">预约</a>
</body>
</html>

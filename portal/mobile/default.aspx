<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase.BasePage" %>
<%@ Register TagPrefix="biz" TagName="current_shopinfo" Src="~/portal/mobile/usercontrols/biz/current_shopinfo.ascx" %>
<%@ Register TagPrefix="biz" TagName="current_memberinfo" Src="~/portal/mobile/usercontrols/biz/current_memberinfo.ascx" %>
<%@ Register TagPrefix="lib" TagName="Site_Nav_Items" Src="~/portal/mobile/usercontrols/library/site_nav_items.ascx" %>
<!DOCTYPE html>
<html>
<head><title>手机站</title></head>
<body>
<biz:current_shopinfo ID="ucShop" runat="server" />
<biz:current_memberinfo ID="ucMember" runat="server" />
<lib:Site_Nav_Items ID="ucNav" runat="server" />
<a href="contact/default.aspx">联系我们</a>
</body>
</html>

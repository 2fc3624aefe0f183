<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Mobile" %>
<!DOCTYPE html>
<html>
<head><title>手机站</title></head>
<body>
<form id="form1" runat="server">
<div>手机扫描二维码访问手机站：</div>
<asp:Image ID="imgQRCode" runat="server" AlternateText="手机站二维码" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.QRCodeCreator" %>
<!DOCTYPE html>
<html>
<head><title>二维码</title></head>
<body>

</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Ad_Click" %>
<!DOCTYPE html>
<html>
<head><title>广告</title></head>
<body>

</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Contact" %>
<!DOCTYPE html>
<html>
<head><title>联系我们</title></head>
<body>

</body>
</html>

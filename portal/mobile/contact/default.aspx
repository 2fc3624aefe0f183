<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates.Default.Mobile.contact._default" %>
<!DOCTYPE html>
<html>
<head><title>联系我们</title></head>
<body>

</body>
</html>

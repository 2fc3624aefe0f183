<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Item_View" %>
<!DOCTYPE html>
<html>
<head><title>项目</title></head>
<body>

</body>
</html>

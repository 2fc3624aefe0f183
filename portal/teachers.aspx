<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Teachers" %>
<!DOCTYPE html>
<html>
<head><title>教师</title></head>
<body>

</body>
</html>

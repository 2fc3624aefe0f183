<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Member_Reg" %>
<!DOCTYPE html>
<html>
<head><title>会员注册</title></head>
<body>

</body>
</html>

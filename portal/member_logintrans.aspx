<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Member_LoginTrans" %>
<!DOCTYPE html>
<html>
<head><title>会员登录</title></head>
<body>

</body>
</html>

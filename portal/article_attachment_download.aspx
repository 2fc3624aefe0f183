<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Article_Attachment_Download" %>
<!DOCTYPE html>
<html>
<head><title>附件下载</title></head>
<body>

</body>
</html>

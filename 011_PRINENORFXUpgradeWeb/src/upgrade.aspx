<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Upgrade.Web.upgrade" %>
<!DOCTYPE html>
<html>
<head><title>在线升级</title></head>
<body>
<form id="Form1" runat="server">
<ul>
<li><a href="package_upload.aspx">上传升级包</a></li>
<li><a href="new_packages.aspx">待安装的升级包</a></li>
<li><a href="installed_packages.aspx">已安装的升级包</a></li>
</ul>
</form>
</body>
</html>

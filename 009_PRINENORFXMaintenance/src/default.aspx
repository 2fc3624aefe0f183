<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance._default" %>
<!DOCTYPE html>
<html>
<head><title>系统维护</title></head>
<body>
<form id="Form1" runat="server">
<ul>
<li><a href="sqlcmd_execute.aspx">执行SQL命令</a></li>
<li><a href="clear_cache.aspx">清除缓存</a></li>
<li><a href="fsmanage.aspx">文件管理</a></li>
<li><a href="system_techservice_config.aspx">技术服务设置</a></li>
<li><a href="exit_maintenance_mode.aspx">退出维护模式</a></li>
<li><a href="logout.aspx">退出登录</a></li>
</ul>
</form>
</body>
</html>

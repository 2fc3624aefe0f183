<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Upgrade.Web.installed_packages" %>
<!DOCTYPE html>
<html>
<head><title>已安装的升级包</title>
<script>
function show(act, name) {
    var x = new XMLHttpRequest();
    x.open("POST", "installed_packages.aspx?act=" + act, false);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.send("packageName=" + encodeURIComponent(name));
    document.getElementById("divDetail").innerText = x.responseText;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p>共 <%= packageCount %> 个已安装的升级包 <asp:Label ID="lblNote" runat="server" /></p>
<asp:Repeater ID="rpMain" runat="server">
<HeaderTemplate><table><tr><td>升级包</td><td>升级后版本</td><td>安装时间</td><td>升级说明</td><td></td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("PackageName") %></td><td><%# Eval("TargetVersion") %></td><td><%# Eval("InstallDate") %></td><td><%# Eval("UpgradeDesc") %></td>
<td><a href="javascript:show('getPackageInfo','<%# Eval("PackageName") %>')">信息</a>
<a href="javascript:show('getUpgradeLog','<%# Eval("PackageName") %>')">日志</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<pre id="divDetail"></pre>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Upgrade.Web.new_packages" %>
<!DOCTYPE html>
<html>
<head><title>待安装的升级包</title>
<script>
function delPackage(file) {
    var x = new XMLHttpRequest();
    x.open("POST", "new_packages.aspx?act=delPackage", false);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.send("packageFile=" + encodeURIComponent(file));
    if (x.responseText == "ok") { location.reload(); } else { alert(x.responseText); }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p>共 <%= packageCount %> 个待安装的升级包 <asp:Label ID="lblNote" runat="server" /></p>
<asp:Repeater ID="rpMain" runat="server">
<HeaderTemplate><table><tr><td>升级包</td><td>上传时间</td><td></td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("PackageName") %></td><td><%# Eval("UploadDate") %></td>
<td><a href="package_install.aspx?package=<%# HttpUtility.UrlEncode((string)Eval("PackageName")) %>">安装</a>
<a href="javascript:delPackage('<%# Eval("PackageName") %>')">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>

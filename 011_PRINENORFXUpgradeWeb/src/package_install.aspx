<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Upgrade.Web.package_install" %>
<!DOCTYPE html>
<html>
<head><title>安装升级包</title>
<script>
function post(act, data) {
    var x = new XMLHttpRequest();
    x.open("POST", "package_install.aspx?act=" + act, false);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.send(data);
    return x.responseText;
}
function el(id) { return document.getElementById(id); }
function extract() {
    var r = JSON.parse(post("extract", "parseType=0&packageFile=" + encodeURIComponent(el("hfPackageFile").value)));
    el("divResult").innerText = JSON.stringify(r, null, 2);
    if (r.result == "ok") {
        el("hfPackageName").value = r.package.PackageName;
        el("hfAdvProcessPage").value = r.package.AdvProcess_Page;
        el("btnInstall").disabled = false;
    }
}
function install() {
    var r = JSON.parse(post("install", "hfPackageFile=" + encodeURIComponent(el("hfPackageFile").value)));
    el("divResult").innerText = (r.result == "ok" ? "安装成功！" : r.errorMsg) + "\n" + post("getUpgradeLog", "packageName=" + encodeURIComponent(el("hfPackageName").value));
    if (r.result == "ok" && el("hfAdvProcessPage").value) { location.href = el("hfAdvProcessPage").value; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:HiddenField ID="hfPackageFile" runat="server" />
<asp:HiddenField ID="hfPackageName" runat="server" />
<asp:HiddenField ID="hfAdvProcessPage" runat="server" />
<input type="button" value="解析升级包" onclick="extract()" />
<input type="button" id="btnInstall" value="安装" disabled="disabled" onclick="install()" />
<pre id="divResult"></pre>
</form>
</body>
</html>

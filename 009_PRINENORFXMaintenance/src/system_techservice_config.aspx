<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance.system_techservice_config" %>
<%@ Register TagPrefix="cc" Namespace="PRINENOR.Controls" Assembly="PRINENOR.Controls" %>
<!DOCTYPE html>
<html>
<head><title>技术服务设置</title>
<script>
function post(act, data) {
    var x = new XMLHttpRequest();
    x.open("POST", "system_techservice_config.aspx?act=" + act, false);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.send(data);
    alert(x.responseText == "ok" ? "操作成功！" : x.responseText);
}
function v(id) { return encodeURIComponent(document.getElementById(id).value); }
function save() {
    post("save", "txtBeginDate=" + v("txtBeginDate") + "&txtEndDate=" + v("txtEndDate") + "&txtExpiringNoteMsg=" + v("txtExpiringNoteMsg")
        + "&txtExpiredNoteMsg=" + v("txtExpiredNoteMsg") + "&ddlSystemLimit=" + v("ddlSystemLimit"));
}
function verifyPassword() { post("verifyPassword", "password=" + v("txtPassword")); }
function changePassword() {
    post("changePassword", "oldPassword=" + v("txtOldPassword") + "&newPassword=" + v("txtNewPassword") + "&newPassword2=" + v("txtNewPassword2"));
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblNote" runat="server" />
<p>二级密码：<cc:TextBox ID="txtPassword" runat="server" TextMode="Password" /> <input type="button" value="验证" onclick="verifyPassword()" /></p>
<p>服务期限：<cc:TextBox ID="txtBeginDate" runat="server" /> ~ <cc:TextBox ID="txtEndDate" runat="server" /></p>
<p>即将到期时的提示文字：<cc:TextBox ID="txtExpiringNoteMsg" runat="server" /></p>
<p>到期后的提示文字：<cc:TextBox ID="txtExpiredNoteMsg" runat="server" /></p>
<p>到期后的系统行为：<asp:DropDownList ID="ddlSystemLimit" runat="server">
<asp:ListItem Value="0">不限制</asp:ListItem>
<asp:ListItem Value="1">仅显示提示</asp:ListItem>
<asp:ListItem Value="2">停止系统运行</asp:ListItem>
</asp:DropDownList></p>
<p><input type="button" value="保存" onclick="save()" /></p>
<p>修改二级密码：旧密码 <cc:TextBox ID="txtOldPassword" runat="server" TextMode="Password" />
新密码 <cc:TextBox ID="txtNewPassword" runat="server" TextMode="Password" />
确认新密码 <cc:TextBox ID="txtNewPassword2" runat="server" TextMode="Password" />
<input type="button" value="修改" onclick="changePassword()" /></p>
</form>
</body>
</html>

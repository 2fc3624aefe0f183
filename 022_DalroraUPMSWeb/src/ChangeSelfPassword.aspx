<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.ChangeSelfPassword" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="修改密码" /></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="修改密码" />
<table>
    <tr><td>登录账号：</td><td><asp:TextBox ID="txtUserID" runat="server" />
        <asp:RequiredFieldValidator ID="rfvRoleName" runat="server" ControlToValidate="txtUserID" ErrorMessage="登录账号不能为空" Display="None" /></td></tr>
    <tr><td>原密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入原密码" Display="None" /></td></tr>
    <tr><td>新密码：</td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNewPassword" ErrorMessage="请输入新密码" Display="None" /></td></tr>
    <tr><td>重复新密码：</td><td><asp:TextBox ID="txtReNewPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtReNewPassword" ErrorMessage="请再次输入新密码" Display="None" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 保存 " OnClick="btnSubmit_Click" />
<asp:ImageButton ID="imgBtnCancel" runat="server" AlternateText="取消" OnClick="imgBtnCancel_Click" CausesValidation="false" />
<asp:ImageButton ID="imgBtnBack" runat="server" AlternateText="返回" OnClick="imgBtnBack_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary2" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

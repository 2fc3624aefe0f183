<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.UserEdit_WithEmployee" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="编辑操作员" /></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/操作员管理" />
<h3><asp:Label ID="lblOperation" runat="server" /></h3>
<table>
    <tr><td>员工：</td><td><asp:DropDownList ID="ddLstEmployee" runat="server" /></td></tr>
    <tr><td>登录账号：</td><td><asp:TextBox ID="txtUserID" runat="server" />
        <asp:RequiredFieldValidator ID="rfvUserID" runat="server" ControlToValidate="txtUserID" ErrorMessage="请输入登录账号" Display="None" /></td></tr>
    <tr><td>登录密码：</td><td><asp:TextBox ID="txtPassword" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入登录密码" Display="None" /></td></tr>
    <tr><td>角色：</td><td><asp:CheckBoxList ID="cklRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 保存 " OnClick="btnSubmit_Click" />
<asp:Button ID="btnCancel" runat="server" Text=" 返回 " OnClick="btnCancel_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.RoleEdit" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>编辑角色</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/角色管理" />
<h3><asp:Label ID="lblOperation" runat="server" /></h3>
<table>
    <tr><td>角色名称：</td><td><asp:TextBox ID="txtRoleName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvRoleName" runat="server" ControlToValidate="txtRoleName" ErrorMessage="请输入角色名称" Display="None" /></td></tr>
    <tr><td>角色描述：</td><td><asp:TextBox ID="txtRoleDesc" runat="server" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 保存 " OnClick="btnSubmit_Click" />
<asp:Button ID="btnCancel" runat="server" Text=" 返回 " OnClick="btnCancel_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary2" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

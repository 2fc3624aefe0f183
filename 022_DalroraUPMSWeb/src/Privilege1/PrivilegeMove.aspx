<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.Privilege1.PrivilegeMove" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="转移权限" /></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/转移权限" />
<p><asp:Label ID="lblActType" runat="server" Text="将权限转移到其它模块" /></p>
<table>
    <tr><td>权限：</td><td><asp:Label ID="lblPrivilegeInfo" runat="server" /></td></tr>
    <tr><td>权限类型：</td><td><asp:Label ID="lblPrivilegeType" runat="server" /></td></tr>
    <tr><td>当前模块：</td><td><asp:Label ID="lblCurrModule" runat="server" /></td></tr>
    <tr><td>目标模块：</td><td><asp:DropDownList ID="ddlModuleList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlModuleList_OnSelectedIndexChanged" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlModuleList" ErrorMessage="请选择目标模块" Display="None" /></td></tr>
    <tr><td>目标节点：</td><td><asp:DropDownList ID="ddlPrivilegeList" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPrivilegeList" ErrorMessage="请选择目标节点" Display="None" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 转移 " OnClick="btnSubmit_Click" />
<asp:Button ID="btnCancel" runat="server" Text=" 关闭 " OnClick="btnCancel_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

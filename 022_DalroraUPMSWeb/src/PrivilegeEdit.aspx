<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.PrivilegeEdit" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>编辑权限</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/权限管理" />
<h3><asp:Label ID="lblOperation" runat="server" Text="添加权限" /></h3>
<p><asp:Label ID="lblActType" runat="server" /></p>
<table>
    <tr><td>系统模块：</td><td><asp:Label ID="lblSysModule" runat="server" /></td></tr>
    <tr><td>上级权限：</td><td><asp:DropDownList ID="ddlPrivilegeList" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPrivilegeList" ErrorMessage="请选择上级权限" Display="None" /></td></tr>
    <tr><td>权限名称：</td><td><asp:TextBox ID="txtPrivilegeName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPrivilegeNamee" runat="server" ControlToValidate="txtPrivilegeName" ErrorMessage="请输入权限名称" Display="None" /></td></tr>
    <tr><td>权限描述：</td><td><asp:TextBox ID="txtPrivilegeDesc" runat="server" /></td></tr>
    <tr id="trSetDefaultPage" runat="server"><td>默认页面：</td><td><asp:TextBox ID="txtDefaultPageURL" runat="server" />
        <asp:DropDownList ID="ddlTarget" runat="server">
            <asp:ListItem Value="">本窗口</asp:ListItem>
            <asp:ListItem Value="_blank">新窗口</asp:ListItem>
        </asp:DropDownList></td></tr>
    <tr id="tr1" runat="server"><td>图标：</td><td><asp:TextBox ID="txtIcon" runat="server" /></td></tr>
    <tr id="tr2" runat="server"><td>分组号：</td><td><asp:TextBox ID="txtGroupNum" runat="server" Text="1" /></td></tr>
    <tr id="tr3" runat="server"><td>状态：</td><td><asp:DropDownList ID="ddlState" runat="server">
            <asp:ListItem Value="1">可用</asp:ListItem>
            <asp:ListItem Value="2">停用</asp:ListItem>
        </asp:DropDownList></td></tr>
    <tr id="tr4" runat="server"><td>权限类别：</td><td><asp:DropDownList ID="ddlPrivType" runat="server">
            <asp:ListItem Value="0">普通权限</asp:ListItem>
            <asp:ListItem Value="1">开发人员权限</asp:ListItem>
        </asp:DropDownList></td></tr>
    <tr id="trOprOption" runat="server"><td>添加后：</td><td><asp:RadioButtonList ID="rbnOprOption" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0" Selected="True">返回列表</asp:ListItem>
            <asp:ListItem Value="1">继续添加</asp:ListItem>
        </asp:RadioButtonList></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text=" 提交 " OnClick="btnSubmit_Click" />
<asp:Button ID="btnCancel" runat="server" Text=" 返回 " OnClick="btnCancel_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.SubPrivilegeEdit" %>
<!DOCTYPE html>
<html>
<head><title>页面及按钮权限</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="lblActType" runat="server" /></p>
<table>
    <tr><td>权限类型：</td><td><asp:RadioButtonList ID="rbnPrivilegeType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbnPrivilegeType_SelectedIndexChanged">
            <asp:ListItem Value="1" Selected="True">页面</asp:ListItem>
            <asp:ListItem Value="2">按钮</asp:ListItem>
        </asp:RadioButtonList></td></tr>
    <tr><td><asp:Label ID="lblParentPrivDesc" runat="server" Text="父 权 限" />：</td><td><asp:DropDownList ID="ddlPrivilegeList" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPrivilegeList" ErrorMessage="请选择父权限或所属页面" Display="None" /></td></tr>
    <tr><td>权限名称：</td><td><asp:TextBox ID="txtPrivilegeName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPrivilegeNamee" runat="server" ControlToValidate="txtPrivilegeName" ErrorMessage="请输入权限名称" Display="None" /></td></tr>
    <tr><td>权限描述：</td><td><asp:TextBox ID="txtPrivilegeDesc" runat="server" /></td></tr>
    <tr id="trPageURL" runat="server"><td>页面地址：</td><td><asp:TextBox ID="txtPageURL" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPageURL" ErrorMessage="请输入页面地址" Display="None" /></td></tr>
    <tr id="trBtnID" runat="server"><td>按钮ID：</td><td><asp:TextBox ID="txtBtnID" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtBtnID" ErrorMessage="请输入按钮ID" Display="None" /></td></tr>
    <tr id="tr3" runat="server"><td>状态：</td><td><asp:DropDownList ID="ddlState" runat="server">
            <asp:ListItem Value="1">可用</asp:ListItem>
            <asp:ListItem Value="2">停用</asp:ListItem>
        </asp:DropDownList></td></tr>
    <tr id="tr4" runat="server"><td>权限类别：</td><td><asp:DropDownList ID="ddlPrivType" runat="server">
            <asp:ListItem Value="0">普通权限</asp:ListItem>
            <asp:ListItem Value="1">开发人员权限</asp:ListItem>
        </asp:DropDownList></td></tr>
</table>
<asp:CheckBox ID="chkRefreshTree" runat="server" Checked="true" Text="刷新左侧权限树" />
<asp:Button ID="btnSubmit" runat="server" Text=" 提交 " OnClick="btnSubmit_Click" />
<asp:Button ID="btnCancel" runat="server" Text=" 取消 " OnClick="btnCancel_Click" CausesValidation="false" />
<asp:Label ID="lblResult" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

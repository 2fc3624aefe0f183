<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.PrivilegeEditList" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>权限管理</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/权限管理" />
<p>系统模块：
<asp:Repeater ID="rpModules" runat="server">
    <ItemTemplate><%# FormatModuleName((int)Eval("ModuleID"), Eval("ModuleName").ToString()) %> </ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblNote_Module" runat="server" />
</p>
<% if (moduleID != -1) { %>
<p><a href="PrivilegeEdit.aspx?ModuleID=<%= moduleID %>">[添加权限]</a> <a href="Tree.aspx?ModuleID=<%= moduleID %>">[树形视图]</a></p>
<% } %>
<asp:Label ID="lblModuleInfo" runat="server" />
<table>
<asp:Repeater ID="myRepeater" runat="server">
    <ItemTemplate>
    <tr>
        <td><%# FormatPrivilegeName(Eval("PrivilegeName").ToString(), (int)Eval("PrivilegeDepth"), Eval("StateFlag").ToString()) %><%# OutLink(Eval("Target").ToString(), Eval("DefaultPageURL").ToString()) %></td>
        <td><%# Eval("PrivilegeDesc") %></td>
        <td>
            <a href="PrivilegeEdit.aspx?ModuleID=<%# Eval("ModuleID") %>&amp;PrivilegeID=<%# Eval("PrivilegeID") %>">编辑</a>
            <a href="SubPrivilegeContainer.aspx?ModuleID=<%# Eval("ModuleID") %>&amp;ParentID=<%# Eval("PrivilegeID") %>">页面/按钮权限</a>
            <a href="SortContainer.aspx?ModuleID=<%# Eval("ModuleID") %>&amp;PrivilegeID=<%# Eval("PrivilegeID") %>" target="_blank">排序</a>
            <a href="Privilege1/PrivilegeMove.aspx?PrivilegeID=<%# Eval("PrivilegeID") %>" target="_blank">转移</a>
            <a href="DelPrivilege.aspx?PrivilegeID=<%# Eval("PrivilegeID") %>&amp;ReturnURL=PrivilegeEditList.aspx?ModuleID=<%# Eval("ModuleID") %>" onclick="return confirm('确认要删除该权限及其下级权限么？');">删除</a>
        </td>
    </tr>
    </ItemTemplate>
</asp:Repeater>
</table>
<asp:Label ID="lblNote_Privilege" runat="server" />
</form>
</body>
</html>

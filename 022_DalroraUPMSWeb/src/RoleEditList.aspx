<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.RoleEditList" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>角色管理</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/角色管理" />
<p><a href="RoleEdit.aspx">[添加角色]</a></p>
<table>
    <tr><th>角色名称</th><th>角色描述</th><th>操作</th></tr>
<asp:Repeater ID="rpRoles" runat="server">
    <ItemTemplate>
    <tr>
        <td><%# Eval("RoleName") %></td>
        <td><%# Eval("RoleDesc") %></td>
        <td>
            <a href="RoleEdit.aspx?RoleID=<%# Eval("RoleID") %>">编辑</a>
            <asp:LinkButton ID="lBtnRole" runat="server" Text="设置权限" CommandArgument='<%# Eval("RoleID") %>' OnCommand="lBtnRole_Command" />
            <a href="RoleDel.aspx?RoleID=<%# Eval("RoleID") %>" onclick="return confirm('确认要删除该角色么？');">删除</a>
        </td>
    </tr>
    </ItemTemplate>
</asp:Repeater>
</table>
<asp:Label ID="lblHidden" runat="server" />
<table id="pagerBar" runat="server">
    <tr>
        <td><asp:Label ID="lblPageInfo" runat="server" /></td>
        <td>
            <asp:LinkButton ID="lbnFirst" runat="server" Text="首页" CommandName="First" OnClick="PageChanged" />
            <asp:LinkButton ID="lbnPrev" runat="server" Text="上一页" CommandName="Prev" OnClick="PageChanged" />
            <asp:LinkButton ID="lbnNext" runat="server" Text="下一页" CommandName="Next" OnClick="PageChanged" />
            <asp:LinkButton ID="lbnLast" runat="server" Text="末页" CommandName="Last" OnClick="PageChanged" />
        </td>
    </tr>
</table>
</form>
</body>
</html>

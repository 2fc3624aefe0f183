<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.UserEditList" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>操作员管理</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/操作员管理" />
<p><a href="UserEdit.aspx">[添加操作员]</a>
门店：<asp:DropDownList ID="ddlShops" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShops_OnSelectedIndexChanged" /></p>
<table>
    <tr><th>登录账号</th><th>员工</th><th>门店</th><th>角色</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
<asp:Repeater ID="rpUsers" runat="server" EnableViewState="false">
    <ItemTemplate>
    <tr>
        <td><%# Eval("UserID") %></td>
        <td><%# Eval("EmployeeNo") %>/<%# Eval("Employee_Name") %></td>
        <td><%# Eval("Shop_Name") %></td>
        <td><%# Eval("RoleName") %></td>
        <td><%# Eval("State").ToString() == "1" ? "正常" : (Eval("State").ToString() == "2" ? "冻结" : "关闭") %></td>
        <td><%# Eval("CreateTime", "{0:yyyy-MM-dd HH:mm}") %></td>
        <td>
            <a href="UserEdit.aspx?UserID=<%# Server.UrlEncode(Eval("UserID").ToString()) %>">编辑</a>
            <a href="ChangePassword.aspx?UserID=<%# Server.UrlEncode(Eval("UserID").ToString()) %>">修改密码</a>
            <a href="UserDel.aspx?UserID=<%# Server.UrlEncode(Eval("UserID").ToString()) %>" onclick="return confirm('确认要删除该操作员么？');">删除</a>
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

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.GrantPrivileges" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="角色授权" />
<script type="text/javascript">
// 勾选或取消某节点时，其下级节点随之勾选或取消
function OnCheckEvent() {
    var o = window.event ? window.event.srcElement : null;
    if (!o || o.type != 'checkbox') return;
    var div = document.getElementById(o.name.replace('_cs_', '_'));
    if (!div) return;
    var boxes = div.getElementsByTagName('input');
    for (var i = 0; i < boxes.length; i++) if (boxes[i].type == 'checkbox') boxes[i].checked = o.checked;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/角色管理/角色授权" />
<h3><asp:Label ID="lblOperation" runat="server" Text="角色授权" /></h3>
<p>角色：<asp:Label ID="lblRoleName" runat="server" /> <asp:Label ID="lblRoleDesc" runat="server" /></p>
<p>系统模块：
<asp:Repeater ID="rpModules" runat="server">
    <ItemTemplate><%# FormatModuleName((int)Eval("ModuleID"), Eval("ModuleName").ToString()) %> </ItemTemplate>
</asp:Repeater>
<asp:Label ID="lblNote_Module" runat="server" />
</p>
<asp:Label ID="lblModuleInfo" runat="server" />
<asp:Label ID="lblNote" runat="server" />
<asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All" />
<p>
    <asp:CheckBox ID="ckbDataPriv" runat="server" Text="全局数据权限" />
    <asp:CheckBox ID="ckbDataExportPriv" runat="server" Text="数据导出权限" />
</p>
<asp:Button ID="btnSubmit" runat="server" Text=" 保存 " OnClick="btnSubmit_Click" Visible="false" />
<asp:Label ID="lblResult" runat="server" />
<p><a href="RoleEditList.aspx">[返回角色列表]</a></p>
</form>
</body>
</html>

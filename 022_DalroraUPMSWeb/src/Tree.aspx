<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.Tree" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>权限树</title>
<script type="text/javascript">
var moduleID = '<%= moduleID %>';
function move(id) { window.open('Privilege1/PrivilegeMove.aspx?PrivilegeID=' + id); }
function edit(id) { location.href = 'PrivilegeEdit.aspx?ModuleID=' + moduleID + '&PrivilegeID=' + id; }
function setChildPrivileges(id) { location.href = 'SubPrivilegeContainer.aspx?ModuleID=' + moduleID + '&ParentID=' + id; }
function sort(id) { window.open('SortContainer.aspx?ModuleID=' + moduleID + '&PrivilegeID=' + id); }
function del(id) { if (confirm('确认要删除该权限及其下级权限么？')) location.href = 'DelPrivilege.aspx?PrivilegeID=' + id + '&ReturnURL=Tree.aspx?ModuleID=' + moduleID; }
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="PrivilegeEditList.aspx?ModuleID=<%= moduleID %>">[列表视图]</a> <a href="PrivilegeEdit.aspx?ModuleID=<%= moduleID %>">[添加权限]</a></p>
<upms:AspTreeView ID="aspTreeView1" runat="server" ShowSubPrivilegesOperation="true" ShowDeleteButton="true" />
</form>
</body>
</html>

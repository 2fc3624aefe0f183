<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.SubTree" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>页面及按钮权限</title>
<script type="text/javascript">
var query = 'ModuleID=<%= moduleID %>&ParentID=<%= parentID %>';
function edit(id) { parent.rightFrame.location.href = 'SubPrivilegeEdit.aspx?' + query + '&PrivilegeID=' + id; }
function del(id) { if (confirm('确认要删除该权限么？')) location.href = 'DelPrivilege.aspx?PrivilegeID=' + id + '&ReturnURL=SubTree.aspx?' + query.replace('&', '|'); }
</script>
</head>
<body>
<form id="form1" runat="server">
<upms:AspTreeView ID="aspTreeView1" runat="server" ShowDeleteButton="true" />
</form>
</body>
</html>

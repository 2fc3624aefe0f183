<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.SubPrivilegeContainer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="设置页面及按钮权限" /></head>
<frameset rows="50,*">
    <frame name="topFrame" src="SubPrivilege.aspx?<%= Request.QueryString %>" />
    <frameset cols="320,*">
        <frame name="leftFrame" src="SubTree.aspx?<%= Request.QueryString %>" />
        <frame name="rightFrame" src="SubPrivilegeEdit.aspx?<%= Request.QueryString %>" />
    </frameset>
</frameset>
</html>

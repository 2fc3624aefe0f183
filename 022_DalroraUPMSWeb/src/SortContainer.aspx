<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.SortContainer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><asp:Literal ID="Literal1" runat="server" Text="权限排序" /></head>
<frameset rows="*">
    <frame name="mainFrame" src="PrivilegeSortTrans.aspx?<%= Request.QueryString %>" />
</frameset>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance.sqlcmd_execute" %>
<!DOCTYPE html>
<html>
<head><title>执行SQL命令</title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="txtSqlcmdText" runat="server" TextMode="MultiLine" Rows="8" Columns="80" />
<asp:RadioButtonList ID="rblActType" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="1" Selected="True">查询（返回结果集）</asp:ListItem>
<asp:ListItem Value="2">执行（返回受影响的行数）</asp:ListItem>
</asp:RadioButtonList>
<asp:Button ID="btnSubmit" runat="server" Text="执行" OnClick="btnSubmit_Click" />
<asp:Label ID="lblNote" runat="server" />
<asp:Label ID="lblActResult" runat="server" />
<div id="divExport" runat="server"><asp:Button ID="btnExport" runat="server" Text="导出到Excel" OnClick="btnExport_Click" /></div>
<asp:GridView ID="gvMain" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance.exit_maintenance_mode" %>
<!DOCTYPE html>
<html>
<head><title>退出维护模式</title></head>
<body>
<form id="Form1" runat="server">
维护密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnSubmit" runat="server" Text="退出维护模式" OnClick="btnSubmit_Click" />
<asp:Label ID="lblNote" runat="server" />
</form>
</body>
</html>

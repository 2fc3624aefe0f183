<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Maintenance.clear_cache" %>
<!DOCTYPE html>
<html>
<head><title>清除缓存</title></head>
<body>
<form id="Form1" runat="server">
<asp:CheckBox ID="ckbGlobal" runat="server" Text="系统全局配置" />
<asp:CheckBox ID="ckbPortal" runat="server" Text="门户网站配置" />
<asp:CheckBox ID="ckbShop" runat="server" Text="商城配置" />
<asp:Button ID="btnSubmit" runat="server" Text="清除" OnClick="btnSubmit_Click" />
<asp:Label ID="lblNote" runat="server" />
</form>
</body>
</html>

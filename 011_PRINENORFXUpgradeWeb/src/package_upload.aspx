<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.FX.Upgrade.Web.package_upload" %>
<!DOCTYPE html>
<html>
<head><title>上传升级包</title></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>升级包（.zip）：</td><td><asp:FileUpload ID="fuFile" runat="server" /></td></tr>
<tr id="tr_note" runat="server" visible="false"><td></td><td><asp:Label ID="lblNote" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /></td></tr>
</table>
</form>
</body>
</html>

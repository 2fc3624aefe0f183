<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc.get_numCaculator" %>
<!DOCTYPE html>
<html>
<head><title>数字计算器</title></head>
<body>
<form id="Form1" runat="server">
<input type="text" id="txtNum" name="txtNum" />
</form>
</body>
</html>

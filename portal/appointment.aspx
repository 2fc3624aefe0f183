<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.Appointment" %>
<%@ Register TagPrefix="prinenor" Namespace="PRINENOR.Controls" Assembly="PRINENOR.Controls" %>
<!DOCTYPE html>
<html>
<head><title>服务预约</title></head>
<body>
<form id="form1" runat="server">
<% if (shopInfo != null && itemInfo != null) { %><div>门店：<%= Server.HtmlEncode(shopInfo.Shop_Name) %> 项目：<%= Server.HtmlEncode(itemInfo.Item_Name) %></div><% } %>
<asp:HiddenField ID="hfShopCode" runat="server" />
<asp:HiddenField ID="hfItemCode" runat="server" />
<div>姓名：<prinenor:TextBox ID="txtName" runat="server" /></div>
<div>手机号：<prinenor:TextBox ID="txtMobileNo" runat="server" /></div>
<div>验证码：<asp:TextBox ID="txtMobileVerificationCode" runat="server" /> <input type="submit" value="获取验证码" formaction="appointment.aspx?act=sendmobilevfycode" /></div>
<div>预约日期：<prinenor:TextBox ID="txtAppointmentDate" runat="server" /></div>
<div>备注：<prinenor:TextBox ID="txtCustomerRemark" runat="server" TextMode="MultiLine" /></div>
<input type="submit" value="提交预约" formaction="appointment.aspx?act=save" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc.get_employee_list" %>
<!DOCTYPE html>
<html>
<head><title>员工列表</title></head>
<body>
<form id="Form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
<asp:DropDownList ID="ddlEmployeeStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployeeStatus_SelectedIndexChanged" />
<asp:TextBox ID="txtKeyWords" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
</ContentTemplate>
</asp:UpdatePanel>
<asp:HiddenField ID="hfCurrPage" runat="server" />
<asp:HiddenField ID="hfShopCode" runat="server" />
<div id="divList">
<asp:Repeater ID="myRepeater" runat="server">
<HeaderTemplate><table><tr><td>工号</td><td>姓名</td><td>输入码</td><td>状态</td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("Employee_Code") %></td><td><%# Eval("Employee_Name") %></td><td><%# Eval("Input_Code") %></td><td><%# PRINENOR.BizComponents.SystemBasic.Entities.Enums.EmployeeStatusConverter.Convert_Value_ToText(Eval("Status").ToString()) %></td></tr></ItemTemplate>
<FooterTemplate></table><%= ShowNoRecordInfo() %><%= pageInfo %></FooterTemplate>
</asp:Repeater>
</div>
<script type="text/javascript">
function receiveServerResult(result) { document.getElementById('divList').innerHTML = result; }
window.onload = function () { doCallBack('CompletePageTo||' + document.getElementById('<%= hfCurrPage.ClientID %>').value); };
</script>
</form>
</body>
</html>

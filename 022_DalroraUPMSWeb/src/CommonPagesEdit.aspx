<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.CommonPagesEdit" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>常用页面</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/常用页面（所有登录用户均可访问）" />
<asp:DataGrid ID="myDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="RecordID"
    OnEditCommand="myDataGrid_OnEditCommand" OnCancelCommand="myDataGrid_OnCancelCommand" OnUpdateCommand="myDataGrid_OnUpdateCommand"
    OnDeleteCommand="myDataGrid_OnDeleteCommand" OnItemCreated="myDataGrid_OnItemCreated">
    <Columns>
        <asp:BoundColumn DataField="RecordID" HeaderText="ID" ReadOnly="true" />
        <asp:TemplateColumn HeaderText="页面地址">
            <ItemTemplate><%# Eval("PageURL") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtPageURL" runat="server" Text='<%# Server.HtmlDecode(Eval("PageURL").ToString()) %>' /></EditItemTemplate>
        </asp:TemplateColumn>
        <asp:EditCommandColumn ButtonType="PushButton" CausesValidation="false" EditText="编辑" UpdateText="保存" CancelText="取消" />
        <asp:ButtonColumn ButtonType="PushButton" CausesValidation="false" CommandName="Delete" Text="删除" />
    </Columns>
</asp:DataGrid>
<table id="Table1" runat="server">
    <tr>
        <td>页面地址：</td>
        <td>
            <asp:TextBox ID="txtPageURL" runat="server" />
            <asp:RequiredFieldValidator ID="rfvCommonPage" runat="server" ControlToValidate="txtPageURL" ErrorMessage="请输入页面地址" Display="None" />
            <asp:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" />
        </td>
    </tr>
</table>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

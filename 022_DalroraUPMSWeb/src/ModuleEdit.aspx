<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.ModuleEdit" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>模块管理</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/模块管理" />
<asp:DataGrid ID="myDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="ModuleID"
    OnEditCommand="myDataGrid_OnEditCommand" OnCancelCommand="myDataGrid_OnCancelCommand" OnUpdateCommand="myDataGrid_OnUpdateCommand"
    OnDeleteCommand="myDataGrid_OnDeleteCommand" OnItemCreated="myDataGrid_OnItemCreated">
    <Columns>
        <asp:BoundColumn DataField="ModuleID" HeaderText="ID" ReadOnly="true" />
        <asp:TemplateColumn HeaderText="模块名称 / 图标">
            <ItemTemplate><%# Eval("ModuleName") %> <%# Eval("ICON") %></ItemTemplate>
            <EditItemTemplate>
                <asp:TextBox ID="txtModuleName" runat="server" Text='<%# Eval("ModuleName") %>' />
                <asp:TextBox ID="txtIcon" runat="server" Text='<%# Eval("ICON") %>' />
            </EditItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="排序">
            <ItemTemplate><%# Eval("SortIndex") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtSortIndex" runat="server" Text='<%# Eval("SortIndex") %>' /></EditItemTemplate>
        </asp:TemplateColumn>
        <asp:EditCommandColumn ButtonType="PushButton" CausesValidation="false" EditText="编辑" UpdateText="保存" CancelText="取消" />
        <asp:HyperLinkColumn Text="权限" DataNavigateUrlField="ModuleID" DataNavigateUrlFormatString="PrivilegeEditList.aspx?ModuleID={0}" />
        <asp:ButtonColumn ButtonType="PushButton" CausesValidation="false" CommandName="Delete" Text="删除" />
    </Columns>
</asp:DataGrid>
<p>
    模块名称：<asp:TextBox ID="txtModuleName" runat="server" />
    <asp:RequiredFieldValidator ID="rfvModuleName" runat="server" ControlToValidate="txtModuleName" ErrorMessage="请输入模块名称" Display="None" />
    图标：<asp:TextBox ID="txtIcon" runat="server" />
    <asp:Button ID="btnSubmit" runat="server" Text="添加模块" OnClick="btnSubmit_Click" />
</p>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>

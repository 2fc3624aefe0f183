<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.CustomerCenter.customers.customer_editlist" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>客户列表</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>客户列表</h1>
        <asp:DataGrid ID="myDataGrid" runat="server" AutoGenerateColumns="false"
            OnEditCommand="myDataGrid_OnEditCommand" OnCancelCommand="myDataGrid_OnCancelCommand"
            OnDeleteCommand="myDataGrid_OnDeleteCommand" OnItemCreated="myDataGrid_OnItemCreated">
            <Columns>
                <asp:ButtonColumn ButtonType="PushButton" CommandName="Delete" Text="删除" />
                <asp:EditCommandColumn ButtonType="PushButton" EditText="编辑" CancelText="取消" UpdateText="更新" />
                <asp:BoundColumn DataField="RID" HeaderText="编号" ReadOnly="true" />
                <asp:BoundColumn DataField="Product_Type" HeaderText="产品类型" />
                <asp:BoundColumn DataField="Customer_Name" HeaderText="客户名称" />
                <asp:BoundColumn DataField="Customer_Phone" HeaderText="电话" />
                <asp:BoundColumn DataField="Customer_SiteUrl" HeaderText="网址" />
                <asp:BoundColumn DataField="Register_Date" HeaderText="注册时间" ReadOnly="true" />
                <asp:BoundColumn DataField="Last_Update_Date" HeaderText="最后更新" ReadOnly="true" />
                <asp:HyperLinkColumn Text="门店" DataNavigateUrlField="RID" DataNavigateUrlFormatString="customer_shops.aspx?customerid={0}" />
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>

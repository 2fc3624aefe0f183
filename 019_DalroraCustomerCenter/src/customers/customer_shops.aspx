<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.CustomerCenter.customers.customer_shops" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>客户门店</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>客户门店</h1>
        <asp:DataGrid ID="myDataGrid" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundColumn DataField="RID" HeaderText="编号" />
                <asp:BoundColumn DataField="Customer_ID" HeaderText="客户编号" />
                <asp:BoundColumn DataField="Shop_Name" HeaderText="门店名称" />
                <asp:BoundColumn DataField="Shop_Phone" HeaderText="电话" />
                <asp:BoundColumn DataField="Shop_Address" HeaderText="地址" />
            </Columns>
        </asp:DataGrid>
        <p><a href="customer_editlist.aspx">返回客户列表</a></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.PrivilegeSort" %>
<%@ Register TagPrefix="upms" Namespace="Dalrora.UPMS.Components.Controls" Assembly="Dalrora.UPMS.Components" %>
<!DOCTYPE html>
<html>
<head><title>权限排序</title></head>
<body>
<form id="form1" runat="server">
<upms:CurrLocation ID="CurrLocation1" runat="server" InnerText="用户权限管理/权限排序" />
<asp:GridView ID="myGridView" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="PrivilegeName" HeaderText="权限名称" HtmlEncode="false" />
        <asp:TemplateField HeaderText="排序">
            <ItemTemplate>
                <asp:ImageButton ID="imgBtnUp" runat="server" AlternateText="上移" CommandName="Up" CommandArgument='<%# Eval("PrivilegeID") %>' OnClick="Sort" />
                <asp:ImageButton ID="imgBtnDown" runat="server" AlternateText="下移" CommandName="Down" CommandArgument='<%# Eval("PrivilegeID") %>' OnClick="Sort" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
</form>
</body>
</html>

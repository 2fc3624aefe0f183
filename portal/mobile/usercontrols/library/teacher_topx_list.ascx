<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Teacher_TopX_List" %>
<ul class="teachers">
<asp:Repeater ID="rpMain" runat="server">
<ItemTemplate><li><a href="<%# DetailPage %>?teacherID=<%# Eval("RID") %>" target="<%# Target %>"><%# Server.HtmlEncode(PRINENOR.Utils.StringHelper.CutString(Eval("Teacher_Name").ToString(), MaxLength)) %></a></li></ItemTemplate>
</asp:Repeater>
</ul>

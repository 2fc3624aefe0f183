<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Controls.Library.Item_TopX_List" %>
<asp:PlaceHolder ID="phMain" runat="server" />

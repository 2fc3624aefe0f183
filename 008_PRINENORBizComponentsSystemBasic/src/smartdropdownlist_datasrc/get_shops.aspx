<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.smartdropdownlist_datasrc.get_shops" %>
<form id="form1" runat="server"></form>

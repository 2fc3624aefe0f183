<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.smartdropdownlist_datasrc.get_memberlevels" %>
<form id="form1" runat="server"></form>

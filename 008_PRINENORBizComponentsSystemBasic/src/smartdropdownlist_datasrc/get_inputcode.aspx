<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.smartdropdownlist_datasrc.get_inputcode" %>
<form id="form1" runat="server"></form>

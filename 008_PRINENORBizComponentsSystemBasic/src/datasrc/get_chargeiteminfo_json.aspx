<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.BizComponents.SystemBasic.WebDataSrc.datasrc.get_chargeiteminfo_json" %>
<form id="form1" runat="server"></form>

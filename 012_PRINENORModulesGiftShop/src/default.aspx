<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop._default" %>

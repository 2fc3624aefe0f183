<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.get_shoppingcartInfo" %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.gift_addtocart" %>

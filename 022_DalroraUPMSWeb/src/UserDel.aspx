<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dalrora.UPMS.Web.UserDel" %>

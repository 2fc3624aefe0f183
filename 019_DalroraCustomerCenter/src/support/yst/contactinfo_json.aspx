<%@ Page Language="C#" AutoEventWireup="true" ContentType="application/json" Inherits="Dalrora.CustomerCenter.support.yst.contactinfo_json" %>{}

<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.GiftShop.usercontrols.current_memberinfo" %>
<% if (MemberID != null) { %>会员：<%= MemberID %> <%= MemberName %><% } else { %><a href="/mycenter/login.aspx?ReturnURL=<%= Server.UrlEncode(Request.RawUrl) %>">会员登录</a><% } %>

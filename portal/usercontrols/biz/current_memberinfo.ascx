<%@ Control Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.Templates._default.usercontrols.biz.current_memberinfo" %>
<div class="currmember"><% if (MemberID != null) { %>会员：<span class="membername"><%= Server.HtmlEncode(MemberName) %></span>（<%= Server.HtmlEncode(MemberID) %>）<% } else { %>未登录<% } %></div>

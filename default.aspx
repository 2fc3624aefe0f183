<%@ Page Language="C#" %>
<% Response.Redirect("/portal/default.aspx"); %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi_Js" %>
<% if (action != "save") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Js</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><textarea name="JsContent" rows="20" cols="90"><%: Content %></textarea></p>
</form>
</body></html><% } %>

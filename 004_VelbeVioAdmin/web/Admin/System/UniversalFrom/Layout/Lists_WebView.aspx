<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_WebView" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_WebView</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ID" value="<%: ID %>" />
<div id="v_content"><%= content %></div>
</form>
</body></html>

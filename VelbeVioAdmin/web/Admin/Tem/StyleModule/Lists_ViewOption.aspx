<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_ViewOption" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_ViewOption</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_MdbId"><%= MdbId %></div>
</form>
</body></html>

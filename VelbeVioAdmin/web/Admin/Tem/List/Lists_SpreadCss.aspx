<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists_SpreadCss" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_SpreadCss</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>cssname <input type="text" name="cssname" value="<%: cssname %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_csscontent"><%= csscontent %></div>
</form>
</body></html>

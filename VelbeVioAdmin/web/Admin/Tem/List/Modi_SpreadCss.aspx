<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_SpreadCss" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_SpreadCss</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>csscontent <input type="text" name="csscontent" value="<%: csscontent %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_shape" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_shape</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>html <input type="text" name="html" value="<%: Html %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>winview <input type="text" name="winview" value="" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CssContent <input type="text" name="CssContent" value="" /></label></p>
<p><label>CssName <input type="text" name="CssName" value="" /></label></p>
<p><label>CssParent <input type="text" name="CssParent" value="" /></label></p>
<p><label>Type <input type="text" name="Type" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>waction <input type="text" name="waction" value="" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Html" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modiy_Html</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>htmlcontent <input type="text" name="htmlcontent" value="<%: htmlcontent %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

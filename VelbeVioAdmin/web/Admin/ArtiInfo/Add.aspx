<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>名称 <input type="text" name="Title" value="" /></label></p>
<p><label>地址 <input type="text" name="Url" value="" size="40" /></label></p>
</form>
</body></html>

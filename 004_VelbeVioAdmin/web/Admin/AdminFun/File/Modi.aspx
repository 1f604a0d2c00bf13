<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileContent <input type="text" name="FileContent" value="<%: FileContent %>" /></label></p>
<p><label>FileName <input type="text" name="FileName" value="" /></label></p>
</form>
</body></html>

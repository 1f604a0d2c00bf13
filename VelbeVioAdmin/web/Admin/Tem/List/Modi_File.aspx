<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_File" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_File</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileContent <input type="text" name="FileContent" value="<%: FileContent %>" /></label></p>
<p><label>FileName <input type="text" name="FileName" value="" /></label></p>
<p><label>ListID <input type="text" name="ListID" value="" /></label></p>
</form>
</body></html>

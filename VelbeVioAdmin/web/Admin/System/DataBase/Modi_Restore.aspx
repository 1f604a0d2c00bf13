<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_Restore" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Restore</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileName <input type="text" name="FileName" value="" /></label></p>
<p><label>mdbname <input type="text" name="mdbname" value="<%: mdbname %>" /></label></p>
<p><label>type <input type="text" name="type" value="" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CheckCode <input type="text" name="CheckCode" value="" /></label></p>
<p><label>Code_Error <input type="text" name="Code_Error" value="" /></label></p>
<p><label>Code_ReLoad <input type="text" name="Code_ReLoad" value="" /></label></p>
<p><label>Code_Title <input type="text" name="Code_Title" value="" /></label></p>
<p><label>Ip_Error <input type="text" name="Ip_Error" value="" /></label></p>
<p><label>Mess_Can <input type="text" name="Mess_Can" value="" /></label></p>
<p><label>Mess_OK <input type="text" name="Mess_OK" value="" /></label></p>
<p><label>Mess_OKIng <input type="text" name="Mess_OKIng" value="" /></label></p>
<p><label>OkUrl <input type="text" name="OkUrl" value="" /></label></p>
<p><label>description <input type="text" name="description" value="" /></label></p>
<p><label>email <input type="text" name="email" value="" /></label></p>
<p><label>filename <input type="text" name="filename" value="" /></label></p>
<p><label>ip <input type="text" name="ip" value="" /></label></p>
<p><label>memuid <input type="text" name="memuid" value="" /></label></p>
<p><label>mess <input type="text" name="mess" value="" /></label></p>
<p><label>modelName <input type="text" name="modelName" value="" /></label></p>
<p><label>tableName <input type="text" name="tableName" value="" /></label></p>
</form>
</body></html>

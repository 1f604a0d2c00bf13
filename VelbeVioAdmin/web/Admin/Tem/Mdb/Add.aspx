<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>IsSetup <input type="text" name="IsSetup" value="<%: IsSetup %>" /></label></p>
<p><label>MdbName <input type="text" name="MdbName" value="" /></label></p>
<p><label>ShortName <input type="text" name="ShortName" value="" /></label></p>
<p><label>SqlLink <input type="text" name="SqlLink" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="" /></label></p>
</form>
</body></html>

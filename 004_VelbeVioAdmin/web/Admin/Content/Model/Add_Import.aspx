<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Import</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ModelFile <input type="text" name="ModelFile" value="" /></label></p>
<p><label>memuid <input type="text" name="memuid" value="" /></label></p>
<p><label>tableName <input type="text" name="tableName" value="" /></label></p>
<input type="hidden" name="type" value="<%: type %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p><label>FieldType <input type="text" name="FieldType" value="<%: FieldType %>" /></label></p>
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>Url <input type="text" name="Url" value="" /></label></p>
<p><label>View <input type="text" name="View" value="" /></label></p>
</form>
</body></html>

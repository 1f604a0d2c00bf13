<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p><label>FieldType <input type="text" name="FieldType" value="<%: FieldType %>" /></label></p>
<p><label>MClassID <input type="text" name="MClassID" value="" /></label></p>
<p><label>MType <input type="text" name="MType" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>Url <input type="text" name="Url" value="<%: Url %>" /></label></p>
<p><label>View <input type="text" name="View" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

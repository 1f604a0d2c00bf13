<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Operate" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AdminAction <input type="text" name="AdminAction" value="" /></label></p>
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p><label>FieldType <input type="text" name="FieldType" value="<%: FieldType %>" /></label></p>
<p><label>IsAlone <input type="text" name="IsAlone" value="<%: IsAlone %>" /></label></p>
<p><label>IsExpand <input type="text" name="IsExpand" value="<%: IsExpand %>" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>View <input type="text" name="View" value="" /></label></p>
</form>
</body></html>

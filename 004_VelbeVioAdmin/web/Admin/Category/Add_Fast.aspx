<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add_Fast" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Fast</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CategoryName <input type="text" name="CategoryName" value="" /></label></p>
<p><label>SchemeClassID <input type="text" name="SchemeClassID" value="" /></label></p>
<input type="hidden" name="modelID" value="<%: modelID %>" />
<input type="hidden" name="parentid" value="<%: ParentId %>" />
</form>
</body></html>

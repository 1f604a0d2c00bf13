<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ClassID <input type="text" name="ClassID" value="" /></label></p>
<p><label>id <input type="text" name="id" value="" /></label></p>
<input type="hidden" name="modelid" value="<%: modelid %>" />
</form>
</body></html>

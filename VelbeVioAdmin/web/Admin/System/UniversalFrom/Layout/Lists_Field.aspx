<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Field" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Field</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>content <input type="text" name="content" value="" /></label></p>
<p><label>layoutId <input type="text" name="layoutId" value="" /></label></p>
<input type="hidden" name="modelID" value="<%: modelID %>" />
<p><label>width <input type="text" name="width" value="<%: width %>" /></label></p>
</form>
</body></html>

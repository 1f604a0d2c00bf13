<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists_Export" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Export</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ExportType <input type="text" name="ExportType" value="" /></label></p>
<p><label>FormField <input type="text" name="FormField" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>modelID <input type="text" name="modelID" value="" /></label></p>
<p><label>num <input type="text" name="num" value="" /></label></p>
<div id="v_listr"><%= listr %></div>
</form>
</body></html>

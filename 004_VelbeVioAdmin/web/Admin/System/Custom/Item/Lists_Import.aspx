<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Import</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileUrl <input type="text" name="FileUrl" value="" /></label></p>
<p><label><input type="checkbox" name="IsCover" value="1" /> IsCover</label></p>
<input type="hidden" name="GroupID" value="<%: Base.Fun.Fetch.getpost("GroupID") %>" />
</form>
</body></html>

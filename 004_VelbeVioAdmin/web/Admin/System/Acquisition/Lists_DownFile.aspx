<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists_DownFile" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_DownFile</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileName <input type="text" name="FileName" value="" /></label></p>
<p><label>FileUrl <input type="text" name="FileUrl" value="" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Import</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AcqFileName <input type="text" name="AcqFileName" value="" /></label></p>
</form>
</body></html>

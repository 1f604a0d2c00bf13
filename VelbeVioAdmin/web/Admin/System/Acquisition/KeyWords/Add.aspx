<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>OldTitle <input type="text" name="OldTitle" value="" /></label></p>
<p><label>NewTitle <input type="text" name="NewTitle" value="" /></label></p>
<p><label>OrderID <input type="text" name="OrderID" value="0" /></label></p>
</form>
</body></html>

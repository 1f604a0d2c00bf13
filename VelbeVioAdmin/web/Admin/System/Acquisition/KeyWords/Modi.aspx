<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>NewTitle <input type="text" name="NewTitle" value="<%: NewTitle %>" /></label></p>
<p><label>OldTitle <input type="text" name="OldTitle" value="<%: OldTitle %>" /></label></p>
<p><label>OrderID <input type="text" name="OrderID" value="<%: OrderID %>" /></label></p>
</form>
</body></html>

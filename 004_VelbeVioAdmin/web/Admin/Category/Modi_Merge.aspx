<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi_Merge" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Merge</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>MClassid <input type="text" name="MClassid" value="" /></label></p>
<p><label>YClassid <input type="text" name="YClassid" value="" /></label></p>
</form>
</body></html>

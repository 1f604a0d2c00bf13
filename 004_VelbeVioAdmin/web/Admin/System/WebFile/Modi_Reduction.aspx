<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi_Reduction" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Reduction</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>MdbName <input type="text" name="MdbName" value="" /></label></p>
<p><label>WebFile <input type="text" name="WebFile" value="" /></label></p>
<div id="v_str"><%= str %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>PlusFile <input type="text" name="PlusFile" value="" /></label></p>
<div id="v_IsType"><%= IsType %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi_System" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_System</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">

<p><label>filename <input type="text" name="filename" value="<%: filename %>" /></label></p>
<div id="v_modelID"><%= modelID %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Advanced" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Advanced</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ModelID <input type="text" name="ModelID" value="" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<div id="v_TableName"><%= TableName %></div>
<div id="v_CateFieldStr"><%= CateFieldStr %></div>
<div id="v_FieldStr"><%= FieldStr %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>description <input type="text" name="description" value="" /></label></p>
<p><label>filename <input type="text" name="filename" value="<%: filename %>" /></label></p>
<p><label>modelName <input type="text" name="modelName" value="" /></label></p>
<p><label>tableName <input type="text" name="tableName" value="" /></label></p>
<input type="hidden" name="type" value="<%: Type %>" />
<div id="v_optionstr"><%= optionstr %></div>
</form>
</body></html>

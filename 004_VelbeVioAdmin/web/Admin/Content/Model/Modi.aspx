<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ID <input type="text" name="ID" value="" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>description <input type="text" name="description" value="<%: description %>" /></label></p>
<p><label>filename <input type="text" name="filename" value="<%: filename %>" /></label></p>
<p><label>modelName <input type="text" name="modelName" value="<%: modelName %>" /></label></p>
<p><label>tableName <input type="text" name="tableName" value="<%: tableName %>" /></label></p>
<p><label>tableNameOld <input type="text" name="tableNameOld" value="<%: tableNameOld %>" /></label></p>
<div id="v_modelID"><%= modelID %></div>
</form>
</body></html>

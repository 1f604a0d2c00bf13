<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="parentid" value="<%: ParentId %>" />
<div id="v_modelID"><%= modelID %></div>
</form>
</body></html>

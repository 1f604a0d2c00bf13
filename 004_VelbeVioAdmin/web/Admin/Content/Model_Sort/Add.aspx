<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Field1 <input type="text" name="Field1" value="" /></label></p>
<p><label>Field2 <input type="text" name="Field2" value="" /></label></p>
<p><label>Name <input type="text" name="Name" value="" /></label></p>
<input type="hidden" name="modelID" value="<%: modelID %>" />
<div id="v_FieldList"><%= FieldList %></div>
<div id="v_FieldList2"><%= FieldList2 %></div>
</form>
</body></html>

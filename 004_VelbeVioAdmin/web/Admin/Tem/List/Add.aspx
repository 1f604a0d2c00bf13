<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileName <input type="text" name="FileName" value="" /></label></p>
<p><label>Listid <input type="text" name="Listid" value="" /></label></p>
<p><label>Path <input type="text" name="Path" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<input type="hidden" name="classid" value="<%: classid %>" />
<div id="v_classname"><%= classname %></div>
<div id="v_mdbid"><%= mdbid %></div>
</form>
</body></html>

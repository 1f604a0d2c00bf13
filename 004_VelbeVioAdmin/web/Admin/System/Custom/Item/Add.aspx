<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>GroupID <input type="text" name="GroupID" value="" /></label></p>
<p><label>OrderID <input type="text" name="OrderID" value="" /></label></p>
<p><label>ParentID <input type="text" name="ParentID" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<div id="v_ParentName"><%= ParentName %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<p><label>UserRoleID <input type="text" name="UserRoleID" value="" /></label></p>
<div id="v_Rolestr"><%= Rolestr %></div>
</form>
</body></html>

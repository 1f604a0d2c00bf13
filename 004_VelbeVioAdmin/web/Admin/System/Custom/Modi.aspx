<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<p><label>UserRoleID <input type="text" name="UserRoleID" value="<%: UserRoleID %>" /></label></p>
<p><label>id <input type="text" name="id" value="" /></label></p>
<div id="v_Rolestr"><%= Rolestr %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>自定义选项</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>选项组名称 <input type="text" name="Title" value="" /></label></p>
<p><label>使用角色 <select name="UserRoleID"><option value="0">所有角色</option><%= Rolestr %></select></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改角色</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>角色名称 <input type="text" name="RoleName" id="RoleName" value="<%: Role.RoleName %>" /></label></p>
<p><label>说明 <textarea name="RoleDescription" rows="3" cols="40"><%: Role.RoleDescription %></textarea></label></p>
</form>
</body></html>

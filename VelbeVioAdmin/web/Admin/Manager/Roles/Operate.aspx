<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Operate" %>
<% if (action != "save") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>角色权限</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<%= Web.UI.Admin.Manager.Manager_FilePermissions.ViewList(roleid) %>
</form>
</body></html><% } %>

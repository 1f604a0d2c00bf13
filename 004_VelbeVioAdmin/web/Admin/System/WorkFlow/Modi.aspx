<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AuditLevel <input type="text" name="AuditLevel" value="<%: AuditLevel %>" /></label></p>
<p><label>AuditType <input type="text" name="AuditType" value="<%: AuditType %>" /></label></p>
<p><label>Content <input type="text" name="Content" value="<%: Content %>" /></label></p>
<p><label>IsOpen <input type="text" name="IsOpen" value="<%: IsOpen %>" /></label></p>
<p><label>RoleID_1 <input type="text" name="RoleID_1" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<p><label>UsersID_1 <input type="text" name="UsersID_1" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

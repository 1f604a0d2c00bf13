<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<p><label>Content <input type="text" name="Content" value="" /></label></p>
<p><label>AuditLevel <input type="text" name="AuditLevel" value="1" /></label></p>
<p><label>AuditType <input type="text" name="AuditType" value="0" /></label></p>
<p><label>IsOpen <input type="text" name="IsOpen" value="1" /></label></p>
<p><label>RoleID_0_1 <input type="text" name="RoleID_0_1" value="" /></label> <label>UsersID_0_1 <input type="text" name="UsersID_0_1" value="" /></label></p>
<p><label>RoleID_0_2 <input type="text" name="RoleID_0_2" value="" /></label> <label>UsersID_0_2 <input type="text" name="UsersID_0_2" value="" /></label></p>
<p><label>RoleID_0_3 <input type="text" name="RoleID_0_3" value="" /></label> <label>UsersID_0_3 <input type="text" name="UsersID_0_3" value="" /></label></p>
<p><label>RoleID_1 <input type="text" name="RoleID_1" value="" /></label></p>
<p><label>UsersID_1 <input type="text" name="UsersID_1" value="" /></label></p>
</form>
</body></html>

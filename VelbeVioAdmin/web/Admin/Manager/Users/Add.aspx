<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加用户</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>用户名 <input type="text" name="userName" value="" /></label></p>
<p><label>密码 <input type="password" name="uPass" value="" /></label></p>
<p><label>确认密码 <input type="password" name="userCPass" value="" /></label></p>
<p><label>电子邮件 <input type="text" name="Email" value="" /></label></p>
<p><label><input type="checkbox" name="isLock" value="1" /> 锁定</label></p>
<p><label>部门 <input type="text" name="DepartmentID" value="0" /></label></p>
<p><label>管理部门 <input type="text" name="ObjDepartmentID" value="" /></label></p>
<p><label>角色 <select name="ObjSelect" multiple="multiple" size="6">
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><option value="<%# Eval("Id") %>"><%# Eval("RoleName") %></option></ItemTemplate></asp:Repeater>
</select></label></p>
</form>
</body></html>

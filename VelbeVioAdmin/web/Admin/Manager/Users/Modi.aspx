<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改用户</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<input type="hidden" name="oldroles" value="<%: roleIds %>" />
<p><label>用户名 <input type="text" name="userName" value="<%: userName %>" /></label></p>
<p><label>密码（不改请留空） <input type="password" name="uPass" value="" /></label></p>
<p><label>确认密码 <input type="password" name="userCPass" value="" /></label></p>
<p><label>电子邮件 <input type="text" name="email" value="<%: email %>" /></label></p>
<p><label><input type="checkbox" name="isLock" value="1"<%= isLock == "1" ? " checked=\"checked\"" : "" %> /> 锁定</label></p>
<p><label>部门 <input type="text" name="DepartmentID" value="<%: DepartmentID %>" /></label></p>
<p><label>管理部门 <input type="text" name="ObjDepartmentID" value="<%: AdminDepartmentID %>" /></label></p>
<p><label>角色 <select name="ObjSelect" multiple="multiple" size="6">
<asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><option value="<%# Eval("Id") %>" selected="selected"><%# Eval("RoleName") %></option></ItemTemplate></asp:Repeater>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><option value="<%# Eval("Id") %>"><%# Eval("RoleName") %></option></ItemTemplate></asp:Repeater>
</select></label></p>
<p>登录次数：<%= loginTimes %>　最后登录：<%= lastLoginTime %> <%= lastLoginIP %>　最后退出：<%= lastLoginOutTime %>　登录错误：<%= loginErrorTimes %></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Forget" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>找回密码</title></head>
<body>
<div id="message"><%= Message %></div>
<% if (CodeOk) { %>
<form method="post" action="forget.aspx">
<input type="hidden" name="UserID" value="<%: UserID %>" /><input type="hidden" name="PassCode" value="<%: PassCode %>" />
<p><label>新密码 <input type="password" name="PassWord" /></label></p>
<p><input type="submit" value="修改密码" /></p>
</form>
<% } else { %>
<form method="post" action="forget.aspx">
<p><label>用户名 <input type="text" name="UserName" /></label></p>
<p><label>电子邮件 <input type="text" name="UserEmail" /></label></p>
<p><input type="submit" value="发送邮件" /> <a href="login.aspx">登录</a></p>
</form>
<% } %>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Register" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>会员注册</title></head>
<body>
<div id="message"><%= Message %></div>
<form method="post" action="register.aspx">
<p><label>用户名 <input type="text" name="UserName" /></label></p>
<p><label>电子邮件 <input type="text" name="UserEmail" /></label></p>
<p><label>密码 <input type="password" name="UserPassword" /></label></p>
<p><input type="submit" value="注册" /> <a href="login.aspx">登录</a></p>
</form>
<script type="text/javascript">function RegresendEmail(id) { location.href = 'register.aspx?action=resend&UserID=' + id; }</script>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Login" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<div id="message"><%= Message %></div>
<form method="post" action="login.aspx">
<p><label>用户名 <input type="text" name="UserName" /></label></p>
<p><label>密码 <input type="password" name="UserPassword" /></label></p>
<p><input type="submit" value="登录" /> <a href="register.aspx">注册</a> <a href="forget.aspx">忘记密码</a></p>
</form>
<div id="three"><%= WebLogin.UI.ThreeLogin.LoginUI("/User/", "/User/Default.aspx") %></div>
</body></html>

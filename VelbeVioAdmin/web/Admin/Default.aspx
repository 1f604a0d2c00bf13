<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Default" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>后台管理</title>
<link rel="icon" href="images/favicon.ico" />
<script src="js/jquery.min.js"></script>
<script src="js/jquery-ui.min.js"></script>
<script src="js/admin.js"></script>
</head>
<body>
<% if (!IsLogin) { %>
<form id="LoginForm" onsubmit="AjaxFun('Login.aspx','#LoginForm','',function(){$('#CodeImg').attr('src','ValidateCode.aspx?'+Math.random());});return false;">
<h1>后台登录</h1>
<p>用户名 <input type="text" name="UserName" id="UserName" /></p>
<p>密码 <input type="password" name="PassWord" id="PassWord" /></p>
<p>验证码 <input type="text" name="Code" id="Code" size="6" /> <img id="CodeImg" src="ValidateCode.aspx" alt="" onclick="this.src='ValidateCode.aspx?'+Math.random();" /></p>
<p><input type="submit" value="登录" /></p>
</form>
<% } else { %>
<div class="top"><ul class="banner"></ul><div class="usermess"></div> <a href="LoginOut.aspx">退出</a></div>
<div class="l_nav"></div>
<div class="Rnr"></div>
<iframe id="DownFileWin" name="DownFileWin" style="display:none"></iframe>
<script type="text/javascript">AdminShell();FastBar();</script>
<% } %>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add_Setup" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>IIS 设置</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>自动建立 IIS 站点：<label><input type="radio" name="IsCreate" value="1"<%= IsCreate == "1" ? " checked=\"checked\"" : "" %> /> 是</label> <label><input type="radio" name="IsCreate" value="0"<%= IsCreate != "1" ? " checked=\"checked\"" : "" %> /> 否</label></p>
<p><label>端口 <input type="text" name="PostValue" size="5" value="<%: PostValue %>" /></label></p>
<p><label>管理员 <input type="text" name="UserName" value="<%: username %>" /></label> <label>密码 <input type="password" name="UserPassWord" value="<%: userpass %>" /></label></p>
<p><label>域 <input type="text" name="domain" value="<%: domain %>" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add_Setup" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Setup</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>IsCreate <input type="text" name="IsCreate" value="<%: IsCreate %>" /></label></p>
<p><label>PostValue <input type="text" name="PostValue" value="<%: PostValue %>" /></label></p>
<p><label>UserName <input type="text" name="UserName" value="<%: username %>" /></label></p>
<p><label>UserPassWord <input type="text" name="UserPassWord" value="" /></label></p>
<p><label>domain <input type="text" name="domain" value="<%: domain %>" /></label></p>
<div id="v_userpass"><%= userpass %></div>
</form>
</body></html>

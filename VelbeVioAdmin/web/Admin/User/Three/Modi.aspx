<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Three.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改登录方式</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="ThreeModi" method="post" action="">
<p><label>名称 <input type="text" name="Title" value="<%: Model.Title %>" size="40" /></label> (<%: Model.Code %>)</p>
<p><label>APP ID <input type="text" name="OpenID" value="<%: Model.OpenID %>" size="40" /></label></p>
<p><label>APP KEY <input type="text" name="OpenKey" value="<%: Model.OpenKey %>" size="40" /></label></p>
</form>
</body></html>

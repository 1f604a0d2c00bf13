<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Operate" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>chk_3 <input type="text" name="chk_3" value="" /></label></p>
<p><label>id <input type="text" name="id" value="" /></label></p>
<div id="v_roleid"><%= roleid %></div>
</form>
</body></html>

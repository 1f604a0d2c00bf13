<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Menu.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改菜单</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="MenuModi" method="post" action="">
<p><label>名称 <input type="text" name="Title" value="<%: Model.title %>" /></label></p>
<p><label>地址 <input type="text" name="Url" value="<%: Model.url %>" /></label></p>
<p><label><input type="checkbox" name="IsFrame" value="1"<%= Model.isframe.Equals("1") ? " checked=\"checked\"" : "" %> /> 右侧打开</label></p>
<p><label>会员类型 <input type="text" name="UserType" value="<%: Model.UserType %>" /></label></p>
</form>
</body></html>

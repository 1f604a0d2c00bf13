<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Menu.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加菜单</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="MenuAdd" method="post" action="">
<input type="hidden" name="ParentID" value="<%: ParentID %>" />
<p><label>名称 <input type="text" name="Title" value="" /></label></p>
<p><label>地址 <input type="text" name="Url" value="" /></label></p>
<p><label><input type="checkbox" name="IsFrame" value="1" checked="checked" /> 右侧打开</label></p>
<p><label>会员类型 <input type="text" name="UserType" value="" /></label></p>
</form>
</body></html>

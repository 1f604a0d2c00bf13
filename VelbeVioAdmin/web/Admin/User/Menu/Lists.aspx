<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Menu.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>会员中心菜单</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<% if (IsAdd) { %><p><a href="#" onclick="CreateWindow('User/Menu/Add.aspx?ParentID=0', '添加顶部菜单', 'User/Menu/Add.aspx?action=save', 400, 140, 'MenuAdd');return false;">添加顶部菜单</a></p><% } %>
<table class="table" width="100%">
<tr><th>名称</th><th>地址</th><th>打开方式</th><th>添加</th><th>修改</th><th>删除</th></tr>
<%= WebLogin.UI.UserMenu.View(IsAdd, IsModi, IsDel) %>
</table>
</body></html>

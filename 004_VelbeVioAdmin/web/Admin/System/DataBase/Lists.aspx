<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>数据库管理</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<p>自动任务：<%= AutoTaskPlay %></p>
<table id="DataBaseList">
<tr><th>序号</th><th>连接名称</th><th>位置</th><th>大小</th><th>说明</th><th>操作</th></tr>
<%= Web.UI.Admin.System.DataBase.DataList(IsAdd, IsModi, IsDel) %>
</table>
</body></html>

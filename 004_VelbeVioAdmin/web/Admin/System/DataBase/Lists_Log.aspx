<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Lists_Log" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>备份记录</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<p>数据库连接：<%: MdbName %></p>
<table id="DataBaseLog">
<tr><th>序号</th><th>备份文件</th><th>时间</th><th>操作</th></tr>
<%= Web.UI.Admin.System.DataBase.DataBakList(MdbName, IsAdd, IsModi, IsDel, IsOperate) %>
</table>
</body></html>

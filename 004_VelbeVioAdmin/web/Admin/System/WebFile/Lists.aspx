<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>网站备份</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<p>自动任务：<%= AutoTaskPlay %></p>
<table id="WebFileList">
<tr><th>序号</th><th>备份文件</th><th>时间</th><th>操作</th></tr>
<%= Web.UI.Admin.NoTable.WebFile.WebBakList(IsDel, IsModi, IsOperate) %>
</table>
</body></html>

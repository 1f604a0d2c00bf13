<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>备份网站文件</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>选择要备份的目录和文件：</p>
<ul style="list-style:none;padding:0"><%= DirList %></ul>
</form>
</body></html>

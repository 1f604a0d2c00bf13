<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add_all" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>自定义选项</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>上级：<%= ParentName %></p>
<p>每行一项：<br /><textarea name="TitleList" rows="12" cols="50"></textarea></p>
</form>
</body></html>

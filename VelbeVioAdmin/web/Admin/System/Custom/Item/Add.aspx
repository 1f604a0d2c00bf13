<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>自定义选项</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>上级：<%= ParentName %></p>
<p><label>名称 <input type="text" name="Title" value="" /></label> <label>排序 <input type="text" name="OrderID" value="0" size="4" /></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Add_DataBase" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加数据库连接</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>连接名称 <input type="text" name="LikeName" value="" /></label></p>
<p><label>数据库类型 <select name="LikeType"><option value="0">SQL Server</option><option value="1">Oracle</option><option value="2" selected="selected">MySQL</option></select></label></p>
<p><label>连接字符串 <textarea name="LikeContent" rows="3" cols="60">Server=127.0.0.1;Database=;Uid=;Pwd=;Charset=utf8;</textarea></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改数据库连接</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="Modi_DataBase" method="post" action="">
<p>连接名称：<%: mdbname %></p>
<p><label>数据库类型 <select name="LinkType"><option value="0">SQL Server</option><option value="1">Oracle</option><option value="2">MySQL</option></select></label> <span id="v_LikeType"><%= LikeType %></span></p>
<p><label>连接字符串 <textarea name="LikeContent" rows="3" cols="60"><%: LikeContent %></textarea></label></p>
</form>
<script type="text/javascript">$('select[name=LinkType]').val($('input[name=LikeType]').val() || '0');</script>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Operate" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label><input type="checkbox" name="IsAlone" value="1"<%= IsAlone == "1" ? " checked=\"checked\"" : "" %> /> 本栏目使用独立的选项</label></p>
<p><label><input type="checkbox" name="IsExpand" value="1"<%= IsExpand == "1" ? " checked=\"checked\"" : "" %> /> 下级栏目继承</label></p>
<p><label><input type="checkbox" name="AdminAction" value="1" /> 删除本栏目的设置</label></p>
</form>
</body></html>

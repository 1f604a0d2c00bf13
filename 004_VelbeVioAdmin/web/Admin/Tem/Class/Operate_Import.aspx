<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Operate_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_Import</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>DirName <input type="text" name="DirName" value="<%: DirName %>" /></label></p>
<p><label>TemFile <input type="text" name="TemFile" value="<%: TemFile %>" /></label></p>
<p><label>returnjx <input type="text" name="returnjx" value="" /></label></p>
<div id="v_ReturnStr"><%= ReturnStr %></div>
</form>
</body></html>

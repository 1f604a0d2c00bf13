<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模板组名称 <input type="text" name="Title" value="" /></label></p>
<p><label>目录（Template/下） <input type="text" name="Path" value="" /></label></p>
<input type="hidden" name="mdbid" value="<%: mdbid %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Add_Css" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p><label>样式文件名 <input type="text" name="Title" value="" /></label>（保存为 文件名.css）</p>
<p><label>样式内容<br /><textarea name="csscontent" rows="18" cols="80"></textarea></label></p>
</form>
</body></html>

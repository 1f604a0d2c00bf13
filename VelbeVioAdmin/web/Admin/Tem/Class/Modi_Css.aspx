<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Modi_Css" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<input type="hidden" name="FileName" value="<%: FileName %>" />
<p><label>样式文件名 <input type="text" name="Title" value="<%: Title.Length > 0 ? Title : FileName %>" /></label></p>
<p><label>样式内容<br /><textarea name="csscontent" rows="18" cols="80"><%: csscontent %></textarea></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title（一行一个） <textarea name="Title" rows="5" cols="40"></textarea></label></p>
<p><label>ReplaceCount <input type="text" name="ReplaceCount" value="1" /></label></p>
<p><label>Type <select name="Type"><option value="0">0 链接</option><option value="1">1</option></select></label></p>
<p><label>Url <input type="text" name="Url" value="" /></label></p>
<p><label>Target <select name="Target"><option value="0">0</option><option value="1">1 新窗口</option></select></label></p>
</form>
</body></html>

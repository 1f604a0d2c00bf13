<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Add_Other" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Other</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>新模板名称 <input type="text" name="Title" value="<%: Title %>" /></label></p>
<p><label>新目录 <input type="text" name="Path" value="<%: Path %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiInfo.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="MClassID" value="<%: ClassID %>" />
<input type="hidden" name="MType" value="<%: Type %>" />
<p><label>名称 <input type="text" name="Title" value="<%: Title %>" /></label></p>
<p><label>地址 <input type="text" name="Url" value="<%: Url %>" size="40" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>issetup <input type="text" name="issetup" value="<%: issetup %>" /></label></p>
</form>
</body></html>

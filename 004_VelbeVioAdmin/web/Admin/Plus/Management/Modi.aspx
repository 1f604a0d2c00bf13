<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Dir <input type="text" name="Dir" value="<%: Dir %>" /></label></p>
<p><label>FileContent <input type="text" name="FileContent" value="<%: FileContent %>" /></label></p>
<p><label>Path <input type="text" name="Path" value="<%: Path %>" /></label></p>
</form>
</body></html>

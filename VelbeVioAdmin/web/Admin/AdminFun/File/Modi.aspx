<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.File.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改文件</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>文件：<%: Base.Fun.Fetch.getpost("FileName") %><input type="hidden" name="FileName" value="<%: Base.Fun.Fetch.getpost("FileName") %>" /></p>
<textarea name="FileContent" rows="24" style="width:98%;font-family:monospace"><%: FileContent %></textarea>
</form>
</body></html>

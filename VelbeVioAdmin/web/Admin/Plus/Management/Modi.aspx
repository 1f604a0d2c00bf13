<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改样式内容</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="FileContentModi" method="post" action="">
<input type="hidden" name="Path" value="<%: Path %>" />
<input type="hidden" name="Dir" value="<%: Dir %>" />
<p>Plus/<%: Path %>/Css/<%: Dir %>/Style.css</p>
<textarea name="FileContent" rows="16" style="width:98%"><%: FileContent %></textarea>
</form>
</body></html>

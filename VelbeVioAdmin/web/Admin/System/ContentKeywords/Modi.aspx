<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.ContentKeywords.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ReplaceCount <input type="text" name="ReplaceCount" value="<%: ReplaceCount %>" /></label></p>
<p><label>Target <input type="text" name="Target" value="<%: Target %>" /></label></p>
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>Url <input type="text" name="Url" value="<%: Url %>" /></label></p>
<input type="hidden" name="id" value="<%: Id %>" />
<div id="v_IsSys"><%= IsSys %></div>
</form>
</body></html>

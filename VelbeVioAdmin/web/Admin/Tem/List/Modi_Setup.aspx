<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Setup" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Setup</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>模板 <b><%: Title %></b>（Template/<%: path %>）预览时的参数：</p>
<p><label>栏目/专题 ID <input type="text" name="classid" value="<%: classid %>" /></label></p>
<p><label>内容 ID <input type="text" name="artiid" value="<%: artiid %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>其它参数（a=1&amp;b=2） <input type="text" name="otherform" size="50" value="<%: otherform %>" /></label></p>
</form>
</body></html>

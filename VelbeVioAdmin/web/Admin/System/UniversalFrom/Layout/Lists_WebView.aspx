<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_WebView" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_WebView</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ID" value="<%: ID %>" />
<p>把下面的代码放进前台页面（模板）：</p>
<textarea readonly="readonly" rows="8" style="width:100%;" onfocus="this.select()"><%: content %></textarea>
</form>
<div id="v_content"><%= content %></div>
</body></html>

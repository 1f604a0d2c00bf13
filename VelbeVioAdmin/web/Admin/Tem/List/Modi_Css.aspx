<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Css" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模板样式（Style/all.Css）<br /><textarea name="csscontent" rows="22" cols="100" style="width:98%"><%: csscontent %></textarea></label></p>
<input type="hidden" name="id" value="<%: id %>" />
</form>
</body></html>

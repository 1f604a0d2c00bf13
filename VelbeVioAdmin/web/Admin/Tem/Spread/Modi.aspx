<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>样式模块 <select name="MoId"><option value="">请选择样式</option><%= new Web.UI.Admin.Tem.StyleModule().ViewOption(styleid, mdbid, "") %></select></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div><%= Yhtml %></div>
</form>
</body></html>

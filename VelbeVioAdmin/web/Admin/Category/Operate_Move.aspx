<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate_Move" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_Move</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<p><label>移到 <select name="Moveid"><option value="0">（根栏目）</option><%= new Web.UI.Admin.Category().ViewOption("") %></select></label></p>
</form>
</body></html>

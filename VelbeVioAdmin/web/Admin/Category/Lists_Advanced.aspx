<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Advanced" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Advanced</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="Type" value="<%: Type %>" />
<p>数据表 <%: TableName %></p>
<p><label>栏目字段 <select id="CateFieldStr"><option value="">请选择</option><%= CateFieldStr %></select></label></p>
<p><label>模型字段 <select id="FieldStr"><option value="">请选择</option><%= FieldStr %></select></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Sort.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加索引</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>索引名称 <input type="text" name="Name" value="" /></label></p>
<fieldset><legend>索引键列（排序）</legend><table><%= FieldList %></table></fieldset>
<fieldset><legend>包含性列</legend><table><%= FieldList2 %></table></fieldset>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>导入模型</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模型文件 <input type="text" name="ModelFile" id="ModelFile" value="" size="40" /></label> <input type="button" value="上传" onclick="UploadFile('ModelFile','|zip|')" /></p>
<p><label>数据表 VelbeVio_<input type="text" name="tableName" value="" /></label></p>
<% if (type == "2") { %><p><label>菜单ID <input type="text" name="memuid" value="" /></label></p><% } %>
<input type="hidden" name="type" value="<%: type %>" />
</form>
</body></html>

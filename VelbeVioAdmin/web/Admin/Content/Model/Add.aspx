<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加模型</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="type" value="<%: Type %>" />
<p><label>模型名称 <input type="text" name="modelName" value="" /></label></p>
<p><label>数据表 VelbeVio_<input type="text" name="tableName" value="" /></label></p>
<p><label>描述 <input type="text" name="description" value="" size="50" /></label></p>
<p><label>数据执行文件 <input type="text" name="filename" value="<%: filename %>" size="50" /></label>（可空，后台目录下已有的文件）</p>
<p><label>模板组 <select><%= optionstr %></select></label></p>
</form>
</body></html>

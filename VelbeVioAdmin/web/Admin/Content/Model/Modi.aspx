<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改模型</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>模型名称 <input type="text" name="modelName" value="<%: modelName %>" /></label></p>
<p><label>数据表 VelbeVio_<input type="text" name="tableName" value="<%: tableName %>" /></label><input type="hidden" name="tableNameOld" value="<%: tableName %>" /></p>
<p><label>描述 <input type="text" name="description" value="<%: description %>" size="50" /></label></p>
<p><label>数据执行文件 <input type="text" name="filename" value="<%: filename %>" size="50" /></label></p>
</form>
</body></html>

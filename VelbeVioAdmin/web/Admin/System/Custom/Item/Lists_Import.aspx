<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>自定义选项</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>导入文件 <input type="text" name="FileUrl" id="FileUrl" value="" size="40" /></label> <input type="button" value="上传" onclick="UploadFile('FileUrl','|txt|')" /></p>
<p><label><input type="checkbox" name="IsCover" value="1" /> 覆盖同名项</label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>导入采集规则</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>规则文件（xml） <input type="text" id="AcqFileName" name="AcqFileName" value="" size="40" /></label> <input type="button" value="上传" onclick="UploadFile('AcqFileName','|xml|',null,1,null,'上传采集规则')" /></p>
</form>
</body></html>

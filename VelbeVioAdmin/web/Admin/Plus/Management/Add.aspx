<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>安装插件</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>插件包（zip） <input type="text" id="PlusFile" name="PlusFile" value="" size="40" /></label> <input type="button" value="上传" onclick="UploadFile('PlusFile','|zip|',null,1,null,'上传插件')" /></p>
</form>
</body></html>

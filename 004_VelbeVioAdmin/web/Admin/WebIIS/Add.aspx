<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>DelSourceFile <input type="text" name="DelSourceFile" value="" /></label></p>
<p><label>FtpIP <input type="text" name="FtpIP" value="" /></label></p>
<p><label>FtpPassive <input type="text" name="FtpPassive" value="" /></label></p>
<p><label>FtpPath <input type="text" name="FtpPath" value="" /></label></p>
<p><label>FtpPort <input type="text" name="FtpPort" value="" /></label></p>
<p><label>FtpUName <input type="text" name="FtpUName" value="" /></label></p>
<p><label>FtpUPass <input type="text" name="FtpUPass" value="" /></label></p>
<p><label>Path <input type="text" name="Path" value="" /></label></p>
<p><label>domainname <input type="text" name="domainname" value="" /></label></p>
<p><label>webname <input type="text" name="webname" value="" /></label></p>
</form>
</body></html>

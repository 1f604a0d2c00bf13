<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>DelSourceFile <input type="text" name="DelSourceFile" value="<%: DelSourceFile %>" /></label></p>
<p><label>FtpIP <input type="text" name="FtpIP" value="<%: FtpIP %>" /></label></p>
<p><label>FtpPassive <input type="text" name="FtpPassive" value="<%: FtpPassive %>" /></label></p>
<p><label>FtpPath <input type="text" name="FtpPath" value="<%: FtpPath %>" /></label></p>
<p><label>FtpPort <input type="text" name="FtpPort" value="<%: FtpPort %>" /></label></p>
<p><label>FtpUName <input type="text" name="FtpUName" value="<%: FtpUName %>" /></label></p>
<p><label>FtpUPass <input type="text" name="FtpUPass" value="<%: FtpUPass %>" /></label></p>
<p><label>domainname <input type="text" name="domainname" value="<%: DoMainName %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>webname <input type="text" name="webname" value="<%: WebName %>" /></label></p>
</form>
</body></html>

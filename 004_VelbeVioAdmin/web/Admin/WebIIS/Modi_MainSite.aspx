<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Modi_MainSite" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_MainSite</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>DelSourceFile <input type="text" name="DelSourceFile" value="<%: DelSourceFile %>" /></label></p>
<p><label>FtpIP <input type="text" name="FtpIP" value="<%: FtpIP %>" /></label></p>
<p><label>FtpPassive <input type="text" name="FtpPassive" value="<%: FtpPassive %>" /></label></p>
<p><label>FtpPath <input type="text" name="FtpPath" value="<%: FtpPath %>" /></label></p>
<p><label>FtpPort <input type="text" name="FtpPort" value="<%: FtpPort %>" /></label></p>
<p><label>FtpUName <input type="text" name="FtpUName" value="<%: FtpUName %>" /></label></p>
<p><label>FtpUPass <input type="text" name="FtpUPass" value="<%: FtpUPass %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_WebName"><%= WebName %></div>
<div id="v_DoMainName"><%= DoMainName %></div>
<div id="v_WebPath"><%= WebPath %></div>
</form>
</body></html>

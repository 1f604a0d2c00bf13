<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="System/SiteInfo/Lists.aspx?action=save">
<p><label>keyname <input type="text" name="keyname" value="<%: keyName %>" /></label> <input type="submit" value="保存" /></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi_Js" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Js</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>JsContent <input type="text" name="JsContent" value="" /></label></p>
<div id="v_Content"><%= Content %></div>
</form>
</body></html>

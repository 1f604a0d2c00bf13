<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.BaiduMap.Default" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Default</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>height <input type="text" name="height" value="<%: height %>" /></label></p>
<p><label>ll <input type="text" name="ll" value="<%: ll %>" /></label></p>
<p><label>saddr <input type="text" name="saddr" value="<%: saddr %>" /></label></p>
<p><label>width <input type="text" name="width" value="<%: width %>" /></label></p>
<p><label>zoom <input type="text" name="zoom" value="<%: zoom %>" /></label></p>
</form>
</body></html>

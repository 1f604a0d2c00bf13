<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi_Setup" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Setup</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="artiid" value="<%: artiid %>" />
<input type="hidden" name="classid" value="<%: classid %>" />
<input type="hidden" name="id" value="<%: id %>" />
<p><label>otherform <input type="text" name="otherform" value="<%: otherform %>" /></label></p>
<div id="v_path"><%= path %></div>
<div id="v_Title"><%= Title %></div>
</form>
</body></html>

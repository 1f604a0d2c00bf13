<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Layout.Lists_Search" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Search</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ObjSelect <input type="text" name="ObjSelect" value="" /></label></p>
<p><label>modelID <input type="text" name="modelID" value="" /></label></p>
<div id="v_str"><%= str %></div>
<div id="v_strn"><%= strn %></div>
</form>
</body></html>

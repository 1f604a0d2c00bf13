<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists_View" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_View</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_classid"><%= classid %></div>
<div id="v_groupclass"><%= groupclass %></div>
<div id="v_classlist"><%= classlist %></div>
<div id="v_temclass"><%= temclass %></div>
</form>
</body></html>

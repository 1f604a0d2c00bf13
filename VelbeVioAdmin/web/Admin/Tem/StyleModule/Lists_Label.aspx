<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists_Label" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Label</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="listid" value="<%: listid %>" />
<p><label>objid <input type="text" name="objid" value="<%: objid %>" /></label></p>
<div id="v_groupclass"><%= groupclass %></div>
<div id="v_classlist"><%= classlist %></div>
<div id="v_temclass"><%= temclass %></div>
<div id="v_IsStyleAdd"><%= IsStyleAdd %></div>
</form>
</body></html>

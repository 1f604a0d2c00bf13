<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>FileName <input type="text" name="FileName" value="<%: filename %>" /></label></p>
<input type="hidden" name="ListID" value="<%: listid %>" />
<p><label>Title <input type="text" name="Title" value="<%: Title %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_classid"><%= classid %></div>
<div id="v_mdbid"><%= mdbid %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Operate" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="ArtiOperate" method="post" action="">
<input type="hidden" name="Type" value="<%: Type %>" />
<input type="hidden" name="classid" value="<%: classID %>" />
<input type="hidden" name="id" value="<%: id %>" />
<ul><%= str %></ul>
</form>
</body></html>

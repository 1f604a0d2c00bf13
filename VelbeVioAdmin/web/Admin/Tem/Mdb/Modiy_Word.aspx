<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modiy_Word" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modiy_Word</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<table class="WordList" border="1" cellspacing="0" cellpadding="3"><%= WordList %></table>
</form>
</body></html>

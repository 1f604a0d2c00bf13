<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists_Search" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Search</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<div id="v_SearchStrAll"><%= SearchStrAll %></div>
</form>
</body></html>

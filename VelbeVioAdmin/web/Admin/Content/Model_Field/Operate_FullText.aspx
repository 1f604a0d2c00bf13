<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Operate_FullText" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_FullText</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">


<div id="v_str"><%= str %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Lists_User" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_User</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">


<div id="v_FieldID"><%= FieldID %></div>
</form>
</body></html>

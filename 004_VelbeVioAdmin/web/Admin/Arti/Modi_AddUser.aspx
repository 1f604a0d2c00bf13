<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi_AddUser" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_AddUser</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AddUserId <input type="text" name="AddUserId" value="" /></label></p>
<p><label>ClassID <input type="text" name="ClassID" value="" /></label></p>
<input type="hidden" name="ID" value="<%: ID %>" />
<p><label>Type <input type="text" name="Type" value="" /></label></p>
</form>
</body></html>

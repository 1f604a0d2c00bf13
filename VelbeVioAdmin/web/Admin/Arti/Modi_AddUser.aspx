<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Modi_AddUser" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_AddUser</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>录入人 <select name="AddUserId"><% foreach (Web.Model.Admin.Manager.Users u in new Web.BLL.Admin.Manager.Users().Readlist()) { %><option value="<%= u.UserID %>"><%: u.UserName %></option><% } %></select></label></p>
<input type="hidden" name="ID" value="<%: ID %>" />
</form>
</body></html>

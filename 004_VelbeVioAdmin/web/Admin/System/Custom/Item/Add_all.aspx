<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Add_all" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_all</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>GroupID <input type="text" name="GroupID" value="" /></label></p>
<p><label>ParentID <input type="text" name="ParentID" value="" /></label></p>
<p><label>TitleList <input type="text" name="TitleList" value="" /></label></p>
<div id="v_ParentName"><%= ParentName %></div>
</form>
</body></html>

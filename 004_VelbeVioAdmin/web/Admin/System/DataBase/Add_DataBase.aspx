<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Add_DataBase" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_DataBase</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>LikeName <input type="text" name="LikeName" value="" /></label></p>
<p><label>LikeType <input type="text" name="LikeType" value="0" /></label></p>
<p><label>LikeContent <input type="text" name="LikeContent" value="" /></label></p>
</form>
</body></html>

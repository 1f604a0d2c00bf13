<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_DataBase" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_DataBase</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>LikeContent <input type="text" name="LikeContent" value="<%: LikeContent %>" /></label></p>
<p><label>LinkType <input type="text" name="LinkType" value="" /></label></p>
<p><label>mdbname <input type="text" name="mdbname" value="<%: mdbname %>" /></label></p>
<div id="v_LikeType"><%= LikeType %></div>
</form>
</body></html>

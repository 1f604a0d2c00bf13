<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Modiy_Module" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modiy_Module</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>htmlcontent <input type="text" name="htmlcontent" value="" /></label></p>
<p><label>listid <input type="text" name="listid" value="" /></label></p>
<p><label>winview <input type="text" name="winview" value="" /></label></p>
<div id="v_id"><%= id %></div>
<div id="v_Html"><%= Html %></div>
</form>
</body></html>

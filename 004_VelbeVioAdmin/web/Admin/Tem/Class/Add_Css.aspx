<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Add_Css" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Css</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassID" value="<%: ClassID %>" />
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<p><label>csscontent <input type="text" name="csscontent" value="" /></label></p>
</form>
</body></html>

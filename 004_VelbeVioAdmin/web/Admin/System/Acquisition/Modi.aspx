<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Acquisition_Content <input type="text" name="Acquisition_Content" value="" /></label></p>
<p><label>Acquisition_ContentPage <input type="text" name="Acquisition_ContentPage" value="" /></label></p>
<p><label>Acquisition_List <input type="text" name="Acquisition_List" value="" /></label></p>
<p><label>Acquisition_Page <input type="text" name="Acquisition_Page" value="" /></label></p>
<p><label>DoMainCode <input type="text" name="DoMainCode" value="" /></label></p>
<p><label>ID <input type="text" name="ID" value="" /></label></p>
<p><label>IsDirectLink <input type="text" name="IsDirectLink" value="" /></label></p>
<p><label>LinkUrl <input type="text" name="LinkUrl" value="" /></label></p>
<p><label>OrderBy <input type="text" name="OrderBy" value="" /></label></p>
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<p><label>Type <input type="text" name="Type" value="" /></label></p>
<p><label>Url <input type="text" name="Url" value="" /></label></p>
</form>
</body></html>

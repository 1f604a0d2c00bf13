<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="" /></label></p>
<p><label>Url <input type="text" name="Url" value="" /></label></p>
<p><label>DoMainCode <input type="text" name="DoMainCode" value="utf-8" /></label></p>
<p><label>IsDirectLink <input type="text" name="IsDirectLink" value="0" /></label></p>
<p><label>LinkUrl <input type="text" name="LinkUrl" value="" /></label></p>
<p><label>OrderBy <input type="text" name="OrderBy" value="0" /></label></p>
<p><label>Acquisition_List <textarea name="Acquisition_List" rows="5" cols="40"></textarea></label></p>
<p><label>Acquisition_Page <textarea name="Acquisition_Page" rows="5" cols="40"></textarea></label></p>
<p><label>Acquisition_Content <textarea name="Acquisition_Content" rows="5" cols="40"></textarea></label></p>
<p><label>Acquisition_ContentPage <textarea name="Acquisition_ContentPage" rows="5" cols="40"></textarea></label></p>
</form>
</body></html>

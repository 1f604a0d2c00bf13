<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Plan" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Plan</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AutoTime <input type="text" name="AutoTime" value="" /></label></p>
<input type="hidden" name="ID" value="<%: ID %>" />
<p><label>export <input type="text" name="export" value="<%: Export %>" /></label></p>
<p><label>pageType <input type="text" name="pageType" value="<%: pageType %>" /></label></p>
<div id="v_AutoTaskPlay"><%= AutoTaskPlay %></div>
<div id="v_timecontent"><%= timecontent %></div>
</form>
</body></html>

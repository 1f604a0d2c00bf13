<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.DataBase.Modi_AutoTask" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_AutoTask</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AutoTime <input type="text" name="AutoTime" value="" /></label></p>
<p><label>MdbLink <input type="text" name="MdbLink" value="<%: MdbLink %>" /></label></p>
<p><label>baktype <input type="text" name="baktype" value="<%: baktype %>" /></label></p>
<p><label>delday <input type="text" name="delday" value="" /></label></p>
<div id="v_del"><%= del %></div>
<div id="v_timecontent"><%= timecontent %></div>
</form>
</body></html>

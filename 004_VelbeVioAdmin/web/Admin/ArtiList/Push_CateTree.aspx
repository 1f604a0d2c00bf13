<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Push_CateTree" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Push_CateTree</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AddClassId <input type="text" name="AddClassId" value="" /></label></p>
<p><label>AddSpecialid <input type="text" name="AddSpecialid" value="" /></label></p>
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<p><label>Id <input type="text" name="Id" value="" /></label></p>
<input type="hidden" name="ModelId" value="<%: ModelId %>" />
<p><label>Move <input type="text" name="Move" value="<%: Move %>" /></label></p>
<p><label>Type <input type="text" name="Type" value="" /></label></p>
<div id="v_Action"><%= Action %></div>
</form>
</body></html>

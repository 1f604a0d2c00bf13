<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Operate_Create" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_Create</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>选择栏目：</p>
<ul style="list-style:none;padding:0"><% foreach (Web.Model.Admin.Category c in new Web.UI.Admin.Category().Category_List()) { if (c.Type == "0") { %><li style="padding-left:<%= int.Parse(c.Depth) * 16 %>px"><label><input type="checkbox" name="ClassID" value="<%= c.ClassId %>"<%= ("," + ClassID + ",").Contains("," + c.ClassId + ",") ? " checked=\"checked\"" : "" %> /> <%: c.ClassName %></label></li><% } } %></ul>
<input type="hidden" name="Type" value="<%: Type %>" />
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Add_Fast" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Fast</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CategoryName（一行一个，前加“-”为下一级） <textarea name="CategoryName" rows="10" cols="40"></textarea></label></p>
<p><label>modelID <select name="modelID"><option value="">请选择模型</option><%= Web.UI.Admin.Content.Model.GetModelOptions(modelID) %></select></label></p>
<p><label>SchemeClassID <select name="SchemeClassID"><%= Web.UI.Admin.CategorySpecial_ViewScheme.ReadSelect("0", "0", ParentId) %></select></label></p>
<input type="hidden" name="parentid" value="<%: ParentId %>" />
</form>
</body></html>

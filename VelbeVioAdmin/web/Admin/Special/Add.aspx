<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="parentid" value="<%: ParentId %>" />
<p><label>Type <select name="Type"><option value="0">0 内部</option><option value="1">1</option><option value="2">2 外部（地址）</option></select></label></p>
<p><label>Modelid <select name="Modelid"><option value="">请选择模型</option><%= Web.UI.Admin.Content.Model.GetModelOptions(modelID) %></select></label></p>
<p><label>SchemeClassID <select name="SchemeClassID"><%= Web.UI.Admin.CategorySpecial_ViewScheme.ReadSelect("1", "0", ParentId) %></select></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Push_CateTree" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Push_CateTree</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<input type="hidden" name="ModelId" value="<%: ModelId %>" />
<p>栏目（同一模型的末级栏目）：</p>
<table><%= new Web.UI.Admin.Category().PassCheckBoxView(Base.Fun.Fetch.getpost("Pick"), ModelId, true) %></table>
<p>专题（同一模型的末级专题）：</p>
<ul><% foreach (Web.Model.Admin.Special s in new Web.BLL.Admin.Special().ReadAllBasicList()) { if (s.Type == "0" && s.ChildNum == "0" && s.ModelId == ModelId) { %><li><label><input type="checkbox" name="AddSpecialid" value="<%= s.SpecialId %>" /> <%: s.SpecialName %></label></li><% } } %></ul>
</form>
</body></html>

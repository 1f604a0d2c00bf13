<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>栏目管理</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加栏目" onclick="CategoryAdd(<%= AddClassID %>)" /> <input type="button" value="快速添加" onclick="CategoryFast(<%= AddClassID %>)" /><% } %><% if (SuperAdmin) { %> <input type="button" value="合并栏目" onclick="CategoryMerge()" /><% } %><% if (NoTreeList == "1") { %> <input type="button" value="全部栏目" onclick="AjaxFun('Category/Lists.aspx','action=view',' ','.Rnr')" /><% } %></div>
<table class="treeTable" id="CategoryTree"></table>
<script type="text/javascript">var WebPathUrl = '<%= WebPathUrl %>', IsCreate = <%= IsCreate ? 1 : 0 %>, AddClassID = '<%= AddClassID %>', NoTreeList = '<%= NoTreeList %>';
$('.treeTable').append(CategoryList(<%= Html.Length > 0 ? Html : "[]" %>, null, <%= IsAdd ? 1 : 0 %>, <%= IsModi ? 1 : 0 %>, <%= IsDel ? 1 : 0 %>, <%= IsOperate ? 1 : 0 %>, <%= IsOrder ? 1 : 0 %>, <%= ArtiIsView ? 1 : 0 %>, <%= ArtiIsAdd ? 1 : 0 %>, <%= ArtiIsDel ? 1 : 0 %>, WebPathUrl));</script>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Lists" %>
<% string grid = "flex" + classID + "_" + Type + (Base.Fun.fun.pnumeric(FieldID) ? "_" + FieldID : ""); %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>栏目文档</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_CategoryMenu"><%= CategoryMenu %></div>
<div id="v_CategorySameGrade"><%= CategorySameGrade %></div>
<div id="SearchInputValue_<%= grid %>"><%= SearchStr %></div>
<div id="v_SearchStrAll"><%= SearchStrAll %></div>
<div id="v_FieldModelStr"><%= FieldModelStr %></div>
<table id="<%= grid %>"></table>
<script type="text/javascript">var WebPathUrl = '<%= WebPathUrl %>', UploadUrl = '<%= UploadUrl %>', UploadWebUrl = '<%= UploadWebUrl %>', ModelID = '<%= ModelID %>', WorkFlowID = '<%= WorkFlowID %>', IsCreateHtml = '<%= IsCreateHtml %>', OrderID = <%= OrderID ? 1 : 0 %>, IsPrivileges = '<%= IsPrivileges %>', TableName = '<%= TableName %>';
var MoreString = [<%= MoreString %>];
$('#<%= grid %>').flexigrid({<%= onrowchecked %>url:'<%= Request.Path %>?classID=<%= classID %>&Type=<%= Type %>&FieldID=<%= FieldID %>&ArtiID=<%= ArtiID %>&recycle=<%= recycle %>&NoTreeList=<%= NoTreeList %>&IsNoReturnTree=<%= IsNoReturnTree ? 1 : 0 %>',dataType:'json',colModel:[<%= Web.UI.Admin.Arti.ShowPageHeads(classID, Type, FieldID) %>],usepager:true,rp:<%= PageSize %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>'});</script>
</body></html>

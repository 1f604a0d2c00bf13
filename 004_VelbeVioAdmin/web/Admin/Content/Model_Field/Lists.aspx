<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_modelName"><%= modelName %></div>
<div id="v_Sql"><%= Sql %></div>
<div id="v_IsOpen"><%= IsOpen %></div>
<div id="v_SortIsView"><%= SortIsView %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?OrderID=<%= Server.UrlEncode(OrderID.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[{display:'FieldID',name:'FieldID',width:120,sortable:true,align:'left'},{display:'OrderID',name:'OrderID',width:120,sortable:true,align:'left'},{display:'FieldName',name:'FieldName',width:120,sortable:true,align:'left'},{display:'Description',name:'Description',width:120,sortable:true,align:'left'},{display:'FieldType',name:'FieldType',width:120,sortable:true,align:'left'},{display:'LongRange',name:'LongRange',width:120,sortable:true,align:'left'},{display:'IsSys',name:'IsSys',width:120,sortable:true,align:'left'},{display:'IsSearchCondition',name:'IsSearchCondition',width:120,sortable:true,align:'left'},{display:'IsBaseInfo',name:'IsBaseInfo',width:120,sortable:true,align:'left'},{display:'IsAuto',name:'IsAuto',width:120,sortable:true,align:'left'},{display:'IsList',name:'IsList',width:120,sortable:true,align:'left'},{display:'IsDisable',name:'IsDisable',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Content.Model_Field().ShowPageLists(modelID) %><% } %>
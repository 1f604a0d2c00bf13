<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('System/UniversalFrom/Add.aspx','添加表单','System/UniversalFrom/Add.aspx?action=save',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'System/UniversalFrom/Modi.aspx','修改表单','System/UniversalFrom/Modi.aspx?action=save',700,500)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/UniversalFrom/Del.aspx')" /><% } %></div>
<div id="v_type"><%= type %></div>
<div id="v_FieldIsView"><%= FieldIsView %></div>
<div id="v_SortIsView"><%= SortIsView %></div>
<div id="v_IsLayoutView"><%= IsLayoutView %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[{display:'ModelID',name:'ModelID',width:120,sortable:true,align:'left'},{display:'ModelName',name:'ModelName',width:120,sortable:true,align:'left'},{display:'Description',name:'Description',width:120,sortable:true,align:'left'},{display:'TableName',name:'TableName',width:120,sortable:true,align:'left'},{display:'IsOpen',name:'IsOpen',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'FileName',name:'FileName',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Content.Model().ShowPageLists((Web.Model.Admin.Content.Model.TypeEnum)int.Parse(type)) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Content/Model/Add.aspx?type=<%= type %>','添加模型','Content/Model/Add.aspx?action=save&type=<%= type %>',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Content/Model/Modi.aspx?type=<%= type %>','修改模型','Content/Model/Modi.aspx?action=save&type=<%= type %>',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Content/Model/Del.aspx?type=<%= type %>')" /><% } %></div>
<div id="v_FieldIsView"><%= FieldIsView %></div>
<div id="v_SortIsView"><%= SortIsView %></div>
<div id="v_LayoutIsView"><%= LayoutIsView %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?modelID=<%= Server.UrlEncode(modelID.ToString()) %>&type=<%= Server.UrlEncode(type.ToString()) %>',dataType:'json',colModel:[{display:'ModelID',name:'ModelID',width:120,sortable:true,align:'left'},{display:'ModelName',name:'ModelName',width:120,sortable:true,align:'left'},{display:'Description',name:'Description',width:120,sortable:true,align:'left'},{display:'TableName',name:'TableName',width:120,sortable:true,align:'left'},{display:'IsOpen',name:'IsOpen',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'FileName',name:'FileName',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Content.Model().ShowPageLists((Web.Model.Admin.Content.Model.TypeEnum)int.Parse(type)) %><% } %>
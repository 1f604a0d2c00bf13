<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Spread/Add.aspx?id=<%= listid %>','添加扩展样式','Tem/Spread/Add.aspx?action=save&id=<%= listid %>',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/Spread/Modi.aspx','修改扩展样式','Tem/Spread/Modi.aspx?action=save',700,500)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Spread/Del.aspx')" /><% } %></div>
<div id="v_listid"><%= listid %></div>
<div id="v_classid"><%= classid %></div>
<div id="v_classname"><%= classname %></div>
<div id="v_listname"><%= listname %></div>
<div id="v_TableName"><%= TableName %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?id=<%= listid %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'CssName',name:'CssName',width:120,sortable:true,align:'left'},{display:'title',name:'title',width:120,sortable:true,align:'left'},{display:'count',name:'count',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.ListSpread().ViewList(listid) %><% } %>
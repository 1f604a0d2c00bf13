<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.List.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/List/Add.aspx?classid=<%= classid %>','添加列表','Tem/List/Add.aspx?action=save&classid=<%= classid %>',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/List/Modi.aspx','修改列表','Tem/List/Modi.aspx?action=save',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/List/Del.aspx')" /><% } %></div>
<div id="v_classid"><%= classid %></div>
<div id="v_ClassList"><%= ClassList %></div>
<div id="v_classname"><%= classname %></div>
<div id="v_mdbid"><%= mdbid %></div>
<div id="v_SpreadIsView"><%= SpreadIsView %></div>
<div id="v_TemIsView"><%= TemIsView %></div>
<div id="v_IsClassCss"><%= IsClassCss %></div>
<div id="v_IsUser"><%= IsUser %></div>
<div id="v_TableName"><%= TableName %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?listid=<%= Server.UrlEncode(listid.ToString()) %>&id=<%= classid %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Classid',name:'Classid',width:120,sortable:true,align:'left'},{display:'Path',name:'Path',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'isnoclasscss',name:'isnoclasscss',width:120,sortable:true,align:'left'},{display:'IsSys',name:'IsSys',width:120,sortable:true,align:'left'},{display:'title',name:'title',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Tem.List().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), classid) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Class/Add.aspx?mdbid=<%= MdbId %>','添加模板组','Tem/Class/Add.aspx?action=save&mdbid=<%= MdbId %>',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/Class/Modi.aspx?mdbid=<%= MdbId %>','修改模板组','Tem/Class/Modi.aspx?action=save&mdbid=<%= MdbId %>',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Class/Del.aspx?mdbid=<%= MdbId %>')" /><% } %></div>
<div id="v_ListIsView"><%= ListIsView %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?MdbId=<%= Server.UrlEncode(MdbId.ToString()) %>&classid=<%= Server.UrlEncode(classid.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'IsSys',name:'IsSys',width:120,sortable:true,align:'left'},{display:'Path',name:'Path',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Class().ViewList(MdbId) %><% } %>
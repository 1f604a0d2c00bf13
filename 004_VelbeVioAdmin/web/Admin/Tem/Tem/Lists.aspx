<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Tem.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Tem/Del.aspx')" /><% } %></div>
<div id="v_listid"><%= listid %></div>
<div id="v_classid"><%= classid %></div>
<div id="v_classname"><%= classname %></div>
<div id="v_listname"><%= listname %></div>
<div id="v_TableName"><%= TableName %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?id=<%= listid %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'IsJs',name:'IsJs',width:120,sortable:true,align:'left'},{display:'Label',name:'Label',width:120,sortable:true,align:'left'},{display:'countNum',name:'countNum',width:120,sortable:true,align:'left'},{display:'loadjs',name:'loadjs',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Tem().ViewList(listid) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/StyleModule/Del.aspx')" /><% } %></div>
<div id="v_TableName"><%= TableName %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?MdbId=<%= Server.UrlEncode(MdbId.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'isuser',name:'isuser',width:120,sortable:true,align:'left'},{display:'IsTem',name:'IsTem',width:120,sortable:true,align:'left'},{display:'Path',name:'Path',width:120,sortable:true,align:'left'},{display:'IsSysID',name:'IsSysID',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.StyleModule().ViewList(MdbId) %><% } %>
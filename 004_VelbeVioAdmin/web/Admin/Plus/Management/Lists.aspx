<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Plus/Management/Del.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?IsType=<%= Server.UrlEncode(IsType.ToString()) %>&Title=<%= Server.UrlEncode(Title.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'Content',name:'Content',width:120,sortable:true,align:'left'},{display:'Version',name:'Version',width:120,sortable:true,align:'left'},{display:'AddTime',name:'AddTime',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Plus.Management().View(Title, IsType) %><% } %>
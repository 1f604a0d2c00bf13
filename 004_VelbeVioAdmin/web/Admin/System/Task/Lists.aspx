<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Task.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?ClassName=<%= Server.UrlEncode(ClassName.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'ClassID',name:'ClassID',width:120,sortable:true,align:'left'},{display:'Run',name:'Run',width:120,sortable:true,align:'left'},{display:'RunTime',name:'RunTime',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.System.AutoTask.View(ClassName) %><% } %>
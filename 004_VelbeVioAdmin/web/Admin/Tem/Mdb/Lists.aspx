<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?IsSetup=<%= Server.UrlEncode(IsSetup.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'SqlLink',name:'SqlLink',width:120,sortable:true,align:'left'},{display:'MdbName',name:'MdbName',width:120,sortable:true,align:'left'},{display:'IsView',name:'IsView',width:120,sortable:true,align:'left'},{display:'ShortName',name:'ShortName',width:120,sortable:true,align:'left'},{display:'IsSys',name:'IsSys',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.Mdb().ViewList(IsSetup) %><% } %>
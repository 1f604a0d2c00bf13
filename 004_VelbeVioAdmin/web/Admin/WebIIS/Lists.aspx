<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?domainname=<%= Server.UrlEncode(domainname.ToString()) %>&path=<%= Server.UrlEncode(path.ToString()) %>&webname=<%= Server.UrlEncode(webname.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'WebName',name:'WebName',width:120,sortable:true,align:'left'},{display:'DomainName',name:'DomainName',width:120,sortable:true,align:'left'},{display:'IsDoMain',name:'IsDoMain',width:120,sortable:true,align:'left'},{display:'Path',name:'Path',width:120,sortable:true,align:'left'},{display:'Sync',name:'Sync',width:120,sortable:true,align:'left'},{display:'Status',name:'Status',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.WebIIS.DoMain().ViewList(webname, domainname, path) %><% } %>
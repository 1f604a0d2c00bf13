<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?acqID=<%= Server.UrlEncode(acqID.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'Url',name:'Url',width:120,sortable:true,align:'left'},{display:'OrderBy',name:'OrderBy',width:120,sortable:true,align:'left'},{display:'DoMainCode',name:'DoMainCode',width:120,sortable:true,align:'left'},{display:'LastTime',name:'LastTime',width:120,sortable:true,align:'left'},{display:'RunTime',name:'RunTime',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.System.Acquisition().View(Web.UI.Admin.System.SiteInfo.GetPageSize()) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'OldTitle',name:'OldTitle',width:120,sortable:true,align:'left'},{display:'NewTitle',name:'NewTitle',width:120,sortable:true,align:'left'},{display:'OrderID',name:'OrderID',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.System.Acquisition_KeyWord.View() %><% } %>
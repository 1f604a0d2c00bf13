<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.AdminFun.Lists_Comm" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Comm</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_Sql"><%= Sql %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?OrderID=<%= Server.UrlEncode(OrderID.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:120,sortable:true,align:'left'},{display:'orderid',name:'orderid',width:120,sortable:true,align:'left'},{display:'name',name:'name',width:120,sortable:true,align:'left'},{display:'url',name:'url',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Manager.FastBar().ShowPageLists() %><% } %>
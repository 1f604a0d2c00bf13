<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Item.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_ItemID"><%= ItemID %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?GroupID=<%= Server.UrlEncode(GroupID.ToString()) %>&ParentID=<%= Server.UrlEncode(ParentID.ToString()) %>&SelectID=<%= Server.UrlEncode(SelectID.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'OrderID',name:'OrderID',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.System.Custom_Item().View(GroupID, ParentID, Web.UI.Admin.System.SiteInfo.GetPageSize()) %><% } %>
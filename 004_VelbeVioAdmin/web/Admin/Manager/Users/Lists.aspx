<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?UserName=<%= Server.UrlEncode(UserName.ToString()) %>',dataType:'json',colModel:[{display:'UserID',name:'UserID',width:120,sortable:true,align:'left'},{display:'UserName',name:'UserName',width:120,sortable:true,align:'left'},{display:'Email',name:'Email',width:120,sortable:true,align:'left'},{display:'RoleIDS',name:'RoleIDS',width:120,sortable:true,align:'left'},{display:'IsLock',name:'IsLock',width:120,sortable:true,align:'left'},{display:'LoginTimes',name:'LoginTimes',width:120,sortable:true,align:'left'},{display:'LastLoginTime',name:'LastLoginTime',width:120,sortable:true,align:'left'},{display:'LastLoginIP',name:'LastLoginIP',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Manager.Users.Lists(UserName) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_ModelList"><%= ModelList %></div>
<div id="v_FParentid"><%= FParentid %></div>
<div id="v_ArtiIsView"><%= ArtiIsView %></div>
<div id="v_ArtiIsDel"><%= ArtiIsDel %></div>
<div id="v_IsCreate"><%= IsCreate %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?SpecialName=<%= Server.UrlEncode(SpecialName.ToString()) %>&parentid=<%= Server.UrlEncode(parentid.ToString()) %>',dataType:'json',colModel:[{display:'Specialid',name:'Specialid',width:120,sortable:true,align:'left'},{display:'OrderId',name:'OrderId',width:120,sortable:true,align:'left'},{display:'SpecialName',name:'SpecialName',width:120,sortable:true,align:'left'},{display:'Hits',name:'Hits',width:120,sortable:true,align:'left'},{display:'IsNavi',name:'IsNavi',width:120,sortable:true,align:'left'},{display:'IsRec',name:'IsRec',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'ModelId',name:'ModelId',width:120,sortable:true,align:'left'},{display:'childnum',name:'childnum',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Special().View(parentid, SpecialName) %><% } %>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Layout.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Content/Model_Layout/Del.aspx')" /><% } %></div>
<div id="v_modelName"><%= modelName %></div>
<div id="v_className"><%= className %></div>
<div id="v_catetype"><%= catetype %></div>
<table id="flexLayout"></table>
<script type="text/javascript">$('#flexLayout').flexigrid({url:'<%= Request.Path %>?classid=<%= Server.UrlEncode(classid.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'RoleName',name:'RoleName',width:120,sortable:true,align:'left'},{display:'Type',name:'Type',width:120,sortable:true,align:'left'},{display:'WinHeight',name:'WinHeight',width:120,sortable:true,align:'left'},{display:'WinWidth',name:'WinWidth',width:120,sortable:true,align:'left'},{display:'WinMove',name:'WinMove',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Content.Model_Layout.View(modelID, catetype, classid) %><% } %>
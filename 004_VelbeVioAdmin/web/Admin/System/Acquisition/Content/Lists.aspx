<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/Acquisition/Content/Del.aspx?action=del&AcqID=<%= AcqID %>')" /><% } %></div>
<div id="v_IsExist"><%= IsExist %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?AcqID=<%= Server.UrlEncode(AcqID.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'SourceUrl',name:'SourceUrl',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'IsDown',name:'IsDown',width:120,sortable:true,align:'left'},{display:'IsExport',name:'IsExport',width:120,sortable:true,align:'left'},{display:'AddTime',name:'AddTime',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.System.Acquisition_Content().View(AcqID) %><% } %>
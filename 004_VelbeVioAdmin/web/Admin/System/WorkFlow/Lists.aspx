<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WorkFlow.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('System/WorkFlow/Add.aspx','添加工作流','System/WorkFlow/Add.aspx?action=save',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'System/WorkFlow/Modi.aspx','修改工作流','System/WorkFlow/Modi.aspx?action=save',700,500)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/WorkFlow/Del.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'AuditLevel',name:'AuditLevel',width:120,sortable:true,align:'left'},{display:'AuditType',name:'AuditType',width:120,sortable:true,align:'left'},{display:'IsOpen',name:'IsOpen',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.System.Workflow().View() %><% } %>
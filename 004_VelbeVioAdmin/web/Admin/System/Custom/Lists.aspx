<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Custom.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('System/Custom/Add.aspx','添加自定义','System/Custom/Add.aspx?action=save',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'System/Custom/Modi.aspx','修改自定义','System/Custom/Modi.aspx?action=save',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/Custom/Del.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'Title',name:'Title',width:120,sortable:true,align:'left'},{display:'IsClose',name:'IsClose',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.System.Custom().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), UserRoles) %><% } %>
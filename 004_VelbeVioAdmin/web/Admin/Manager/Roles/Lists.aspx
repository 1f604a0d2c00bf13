<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Roles.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsOperate) { %><input type="button" value="权限设置" onclick="GridModiy($('#flex1'),'Manager/Roles/Operate.aspx','角色权限','Manager/Roles/Operate.aspx?action=save',700,500)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Manager/Roles/Del.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?RoleName=<%= Server.UrlEncode(RoleName.ToString()) %>',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'RoleName',name:'RoleName',width:120,sortable:true,align:'left'},{display:'RoleDescription',name:'RoleDescription',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Manager.Roles().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), RoleName) %><% } %>
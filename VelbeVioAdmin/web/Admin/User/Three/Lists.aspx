<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Three.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>第三方登录</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'User/Three/Modi.aspx','修改登录方式','User/Three/Modi.aspx?action=save',500,200)" /><input type="button" value="开启/关闭" onclick="GridProperty($('#flex1'),'User/Three/Operate.aspx')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:60,align:'left'},{display:'名称',name:'title',width:200,align:'left'},{display:'开启',name:'isopen',width:60,align:'left',process:ShowTrueOrFalse}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new WebLogin.DAL.ThreeLogin().View(Web.UI.Admin.System.SiteInfo.GetPageSize()) %><% } %>

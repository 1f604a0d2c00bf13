<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.StyleModule.Add_Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<p>在线样式模块，安装到数据源：<%= MdbName %></p>
<table id="flex1"></table>
<script type="text/javascript">var StyleModuleWww = { MdbId: '<%= Base.Fun.JScript.htmltojavascriptNoS(MdbId) %>', iswin: '<%= Base.Fun.JScript.htmltojavascriptNoS(iswin) %>', objid: '<%= Base.Fun.JScript.htmltojavascriptNoS(objid) %>' };
$('#flex1').flexigrid({url:'<%= Request.Path %>?MdbId=<%= Server.UrlEncode(MdbId.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'id',width:40,align:'left'},{display:'样式',name:'name',width:260,align:'left',process:StyleModuleWwwName},{display:'简介',name:'summary',width:260,align:'left'},{display:'操作',name:'op',width:110,align:'left',process:StyleModuleWwwOp}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.Tem.StyleModule.WwwReadStyle() %><% } %>
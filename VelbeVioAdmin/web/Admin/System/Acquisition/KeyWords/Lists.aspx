<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.KeyWords.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('System/Acquisition/KeyWords/Add.aspx','添加关键字','System/Acquisition/KeyWords/Add.aspx?action=save',600,400)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'System/Acquisition/KeyWords/Modi.aspx','修改关键字','System/Acquisition/KeyWords/Modi.aspx?action=save',600,400)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/Acquisition/KeyWords/Del.aspx')" /><% } %><% if (IsAdd) { %><input type="button" value="更新网络替换词" onclick="AjaxFun('System/Acquisition/KeyWords/Add_WWW.aspx','','正在读取替换词，请稍候...')" /><% } %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?',dataType:'json',colModel:[{display:'Id',name:'Id',width:120,sortable:true,align:'left'},{display:'OldTitle',name:'OldTitle',width:120,sortable:true,align:'left'},{display:'NewTitle',name:'NewTitle',width:120,sortable:true,align:'left'},{display:'OrderID',name:'OrderID',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.System.Acquisition_KeyWord.View() %><% } %>
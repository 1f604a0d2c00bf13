<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsAdd) { %><input type="button" value="添加" onclick="CreateWindow('Tem/Spread/Add.aspx?id=<%= listid %>','添加扩展样式','Tem/Spread/Add.aspx?action=save&id=<%= listid %>',700,500)" /><% } %><% if (IsModi) { %><input type="button" value="修改" onclick="GridModiy($('#flex1'),'Tem/Spread/Modi.aspx','修改扩展样式','Tem/Spread/Modi.aspx?action=save',700,500)" /><% } %><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'Tem/Spread/Del.aspx')" /><% } %></div>
<div><b><%: classname %> / <%: listname %></b> 的扩展样式：在 list 标签里写 style="ID" 使用。 <input type="button" value="模板" onclick="AjaxFun('Tem/List/Lists.aspx','action=view&id=<%= classid %>',' ','.Rnr')" /></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?id=<%= listid %>',dataType:'json',colModel:[{display:'ID',name:'Id',width:50,sortable:true,align:'left'},{display:'样式名',name:'CssName',width:150,sortable:true,align:'left'},{display:'样式模块',name:'title',width:200,align:'left'},{display:'引用数',name:'count',width:60,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.UI.Admin.Tem.ListSpread().ViewList(listid) %><% } %>
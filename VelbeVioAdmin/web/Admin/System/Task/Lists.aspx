<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Task.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>任务消息</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>',dataType:'json',title:'任务消息',colModel:[{display:'ID',name:'ID',width:160,align:'left',hide:true},{display:'类型',name:'MessType',width:90,align:'left'},{display:'内容',name:'Content',width:320,align:'left'},{display:'栏目/专题',name:'ClassID',width:200,align:'left'},{display:'时间',name:'AddTime',width:140,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= Web.UI.Admin.System.TaskMess.View(UserID, UserRoles, int.Parse(page), Web.UI.Admin.System.SiteInfo.GetPageSize()) %><% } %>

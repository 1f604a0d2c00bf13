<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists" %>
<% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div class="toolbar"><% if (IsDel) { %><input type="button" value="删除" onclick="GridDel($('#flex1'),'System/Files/Del.aspx')" /><% } %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?FileUrl=<%= Server.UrlEncode(FileUrl.ToString()) %>',dataType:'json',colModel:[{display:'FileID',name:'FileID',width:120,sortable:true,align:'left'},{display:'FileUrl',name:'FileUrl',width:120,sortable:true,align:'left'},{display:'Num',name:'Num',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>});</script>
</body></html>
<% } else { %><%= new Web.BLL.Admin.Arti_Related_File().View(Web.UI.Admin.System.SiteInfo.GetPageSize(), FileUrl) %><% } %>
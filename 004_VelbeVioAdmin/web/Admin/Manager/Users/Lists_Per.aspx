<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Users.Lists_Per" %>
<%-- No UI/BLL method returns this list's grid data yet; the grid stays empty until one exists. --%><% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists_Per</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_UserID"><%= UserID %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?Etime=<%= Server.UrlEncode(Etime.ToString()) %>&Stime=<%= Server.UrlEncode(Stime.ToString()) %>&TableName=<%= Server.UrlEncode(TableName.ToString()) %>&ID=<%= UserID %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>});</script>
</body></html>
<% } else { %><%= "{\"page\":1,\"total\":0,\"rows\":[]}" %><% } %>
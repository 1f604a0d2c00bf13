<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.ArtiList.Lists" %>
<%-- No UI/BLL method returns this list's grid data yet; the grid stays empty until one exists. --%><% if (action == "view") { %><!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Lists</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<div id="v_WebPathUrl"><%= WebPathUrl %></div>
<div id="v_MoreString"><%= MoreString %></div>
<div id="v_SearchStr"><%= SearchStr %></div>
<div id="v_TabA"><%= TabA %></div>
<table id="flex1"></table>
<script type="text/javascript">$('#flex1').flexigrid({url:'<%= Request.Path %>?Type=<%= Server.UrlEncode(Type.ToString()) %>&modelID=<%= Server.UrlEncode(modelID.ToString()) %>',dataType:'json',colModel:[{display:'ID',name:'ID',width:120,sortable:true,align:'left'}],usepager:true,rp:<%= Web.UI.Admin.System.SiteInfo.GetPageSize() %>,newp:<%= page %>,sortname:'<%= sortname %>',sortorder:'<%= sortorder %>',<%= onrowchecked %>});</script>
</body></html>
<% } else { %><%= "{\"page\":1,\"total\":0,\"rows\":[]}" %><% } %>